/// <summary>
/// Plain holder of app identifiers, a client key and an RSA public key.
/// </summary>
public class AppInfo
{
    public string ClientId { get; set; }
    public string AppSlug { get; set; }
    public string ClientKey { get; set; }
    public string RSAPublicKey { get; set; }
}
