using System.Collections.Generic;

namespace zalvaRel
{
    /// <summary>
    /// The answer of api/applaunchquery.
    /// </summary>
    public class Allerte
    {
        public int maxAlertID { get; set; }
        public int newAlertsCount { get; set; }
        public List<NewAlert> newAlerts { get; set; }
    }

    public class NewAlert
    {
        public int id { get; set; }
        public string tenant { get; set; }
        public string title { get; set; }
        // The URL of the alert's image.
        public string icon { get; set; }
    }
}
