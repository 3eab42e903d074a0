/// <summary>
/// Serializable record describing one purchasable product, with its type, id, price text, micros
/// amount, currency and display texts.
/// </summary>
[System.Serializable]
public class ProductInfo
{
    public string ItemType { get; set; }
    public string ProductId { get; set; }
    /// <summary>
    /// Nullable, so the consumable flag can be left unknown rather than defaulting to false.
    /// </summary>
    public bool? Consumable { get; set; }
    public string Price { get; set; }
    public long PriceAmountMicros { get; set; }
    public string Currency { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
}
