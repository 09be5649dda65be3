/*
 * Holds the product name and version, filled from "Product."-prefixed keys when a certificate file
 * is loaded.
 */
namespace DRADELIX.Certificate.Generator.Engine
{
    class CalibrationProduct
    {
        public string Name
        {
            get;
            set;
        }
        public string Version
        {
            get;
            set;
        }
    }
}
