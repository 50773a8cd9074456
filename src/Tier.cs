/*
 * Holds one tier read from XML: Name as an attribute, Maps as separated map names, and the
 * WaveSummary text the form displays.
 */
using System.Xml.Serialization;

namespace Mw3WaveReminder {
    public class Tier {
        #region Properties

        [XmlAttribute]
        public string Name { get; set; }
        public string Maps { get; set; }
        public string WaveSummary { get; set; }

        #endregion

        #region Constructors

        public Tier (string name, string maps, string description) {
            Name = name;
            Maps = maps;
            WaveSummary = description;
        }

        public Tier () { }

        #endregion
    }
}
