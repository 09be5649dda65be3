/*
 * Holds the quality system's name, number and compliance statement, filled from
 * "Quality."-prefixed keys during loading.
 */
using DRADELIX.Certificate.Generator.Engine.Utilities;
using DRADELIX.Certificate.Generator.Engine.XPS;

using System.Windows;

 namespace DRADELIX.Certificate.Generator.Engine
{
    class QualitySystem
    {
        public string Name { get; set; }
        public string Number { get; set; }
        public string CompliesWith { get; set; }
    }
}
