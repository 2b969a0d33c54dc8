// Stand-in of the congress server (service.php): a registered participant and what they told it.
using System.Collections.Generic;

namespace ServiceServer
{
    public class Participant
    {
        public string Company { get; set; }
        public string Device { get; set; }
        public string NationalNight { get; set; }
        public string PartnerProgram { get; set; }
        public string PostProgram { get; set; }
        public List<string> Requests { get; } = new List<string>();
    }
}
