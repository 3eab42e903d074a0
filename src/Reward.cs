/*
 * Event data that carries a reward's kind as text and its amount.
 */
using System;
using UnityEngine;

public class Reward : EventArgs
{
    public string Type { get; set; }
    public double Amount { get; set; }
}
