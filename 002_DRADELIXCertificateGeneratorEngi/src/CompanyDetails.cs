/*
 * Supplies the company contact lines and two legal footer lines that go into ApplicationOptions
 * for the writers. Every property starts with a built-in default. A loaded file replaces only the
 * values given under "CompanyDetails." keys, because PopulateClass leaves properties without a key
 * untouched. AddressLine3 defaults to empty.
 */
namespace DRADELIX.Certificate.Generator.Engine
{
    public class CompanyDetails
    {
        public string AddressLine1 { get; set; } = "Sample Street 1";
        public string AddressLine2 { get; set; } = "1000AA Sampletown";
        public string AddressLine3 { get; set; } = "";
        public string Country { get; set; } = "The Netherlands";
        public string PhoneNumber { get; set; } = "Phone +00(0) 00 - 00 00 000";
        public string FaxNumber { get; set; } = "Fax +00(0) 00 - 00 00 001";
        public string Email { get; set; } = "info@company.example";
        public string Web { get; set; } = "www.company.example";

        public string Line1 { get; set; } =
            "Chamber of Commerce / Kamer van Koophandel nr. 00000000. We supply under sales conditions registered at the Chamber of Commerce in Sampletown.";

        public string Line2 { get; set; } =
            "Complaints within 8 days after delivery. Leveringsvoorwaarden zoals gedeponeerd bij K.v.K. te Sampletown. Reclamaties binnen 8 dagen na levering.";
    }
}
