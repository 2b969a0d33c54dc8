/*
 * Holds a service reply as a success flag and a message, both read-write.
 */
namespace LORDEREL.model {
    class JsonResponse {
        private bool success;
        private string message;

        public bool Success { get => success; set => success = value; }
        public string Message { get => message; set => message = value; }
    }
}
