/*
 * Holds the id, type and validity strings of one purchased product; ToString returns them under a
 * "[Product]" heading, one labelled field per line.
 */
using System.Text;

/// <summary>
/// A purchased product, listed by IapResponse.Result and IapVerifyReceipt.VerifyReceipt.
/// </summary>
[System.Serializable]
public class Product {
    public string productId;
    public string type;
    public string validity;

    public Product() {
    }

    public string ToString() {
        StringBuilder sb = new StringBuilder("[Product]\n");
        sb.Append("productId: " + productId + "\n");
        sb.Append("type: " + type + "\n");
        sb.Append("validity: " + validity + "\n");

        return sb.ToString();
    }
}
