/*
 * Serializable classes that mirror a nested purchase API response: a Response holds one Result,
 * and a Result holds a count and a list of Product. Each ToString writes a bracketed header and
 * one "name: value" line per field, then appends the nested objects' text, so printing a Response
 * prints the whole tree.
 */
using System.Collections.Generic;
using System.Text;

namespace IapResponse {

    [System.Serializable]
    public class Status {
        public string code;
        public string message;

        public Status() {
        }

        public string ToString() {
            StringBuilder sb = new StringBuilder("[Status]\n");
            sb.Append("code: " + code + "\n");
            sb.Append("message: " + message + "\n");

            return sb.ToString();
        }

    }

    [System.Serializable]
    public class Result {
        public string message;
        public string code;
        public string txid;
        public string receipt;
        public int count;
        public List<Product> product;

        public Result() {
        }

        public string ToString() {
            StringBuilder sb = new StringBuilder("[Result]\n");
            sb.Append("message: " + message + "\n");
            sb.Append("code: " + code + "\n");
            sb.Append("txid: " + txid + "\n");
            sb.Append("receipt: " + receipt + "\n");
            sb.Append("count: " + count + "\n");
            // A null list adds nothing. Otherwise each product's own text is appended in list
            // order, with no separator beyond what that text contains.
            if (product != null) {
                foreach (Product item in product) {
                    sb.Append(item.ToString());
                }
            }

            return sb.ToString();
        }
    }

    [System.Serializable]
    public class Response {
        public string api_version;
        public string identifier;
        public string method;
        public Result result;

        public Response() {
        }

        public string ToString() {
            StringBuilder sb = new StringBuilder("[Response]\n");
            sb.Append("api_version: " + api_version + "\n");
            sb.Append("identifier: " + identifier + "\n");
            sb.Append("method: " + method + "\n");
            // The result's text follows a blank line; a null result is left out.
            if (result != null) {
                sb.Append("\n" + result.ToString());
            }

            return sb.ToString();
        }
    }

}
