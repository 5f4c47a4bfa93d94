/*
 * Holds a serializable receipt check reply: an integer status, a detail, a message, a count and a
 * list of Product. ToString writes each field on its own line, then appends each product's text in
 * order, skipping a null list.
 */
using System.Collections.Generic;
using System.Text;

namespace IapVerifyReceipt {

    [System.Serializable]
    public class VerifyReceipt {
        public int status;
        public string detail;
        public string message;
        public int count;
        public List<Product> product;

        public VerifyReceipt() {
        }

        public string ToString() {
            StringBuilder sb = new StringBuilder("[VerifyReceipt]\n");
            sb.Append("status: " + status + "\n");
            sb.Append("detail: " + detail + "\n");
            sb.Append("message: " + message + "\n");
            sb.Append("count: " + count + "\n");
            if (product != null) {
                foreach (Product item in product) {
                    sb.Append(item.ToString());
                }
            }

            return sb.ToString();
        }
    }

}
