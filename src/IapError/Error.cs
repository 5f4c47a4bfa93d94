/*
 * Holds a serializable in-app purchase error's request id, code and message. ToString writes an
 * "[Error]" header and one "name: value" line per field, leaving null fields blank.
 */
using System.Text;

namespace IapError {

    [System.Serializable]
    public class Error {
        public string requestId;
        public string errorCode;
        public string errorMessage;

        public Error() {
        }

        public string ToString() {
            StringBuilder sb = new StringBuilder("[Error]\n");
            sb.Append("requestId: " + requestId + "\n");
            sb.Append("errorCode: " + errorCode + "\n");
            sb.Append("errorMessage: " + errorMessage + "\n");

            return sb.ToString();
        }

    }
}
