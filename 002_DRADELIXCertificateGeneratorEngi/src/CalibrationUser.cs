/*
 * Holds the user, machine, domain and company, filled from "User."-prefixed keys; the Requested
 * text is parsed as a bool.
 */
namespace DRADELIX.Certificate.Generator.Engine
{
    class CalibrationUser
    {
        public string Name { get; set; }

        public bool Requested { get; set; }

        public string Machine { get; set; }

        public string Domain { get; set; }

        public string Company { get; set; }
    }
}
