/*
 * Holds three UI choices (two checkbox states and a manufacturer name) and moves them to and from
 * the "UI_Setting" section through Configuration, storing the flags as "TRUE"/"FALSE" text and the
 * name as given.
 */
using System;

namespace ScannerConfigUI {
    public class ConfigureScannerUI_Settings
    {
        public bool CertifiedChecked;
        public bool ConfiguredChecked;
        public string Mfg;
	
        public ConfigureScannerUI_Settings(bool certified,bool configured,string mfg)
        {
            CertifiedChecked = certified;
            ConfiguredChecked = configured;
            Mfg = mfg;

	    }

        /// <summary>
        /// These defaults match the fallbacks Restored passes when a setting is absent: certified
        /// on, configured off, empty manufacturer.
        /// </summary>
        public ConfigureScannerUI_Settings()
        {
            CertifiedChecked = true;
            ConfiguredChecked = false;
            Mfg = "";

        }

        public void Restored()
        {
            CertifiedChecked = true;
            String str = Configuration.GetSetting("UI_Setting", "Certified", "TRUE");
            // Both checks are exact and case-sensitive, so only "FALSE" clears Certified and only
            // "TRUE" sets Configured; a stored "false" leaves Certified true.
            if (str.Equals("FALSE"))
                CertifiedChecked = false;

            ConfiguredChecked = false;
            str = Configuration.GetSetting("UI_Setting", "Configured", "FALSE");
            if (str.Equals("TRUE"))
                ConfiguredChecked = true;

            Mfg = Configuration.GetSetting("UI_Setting","ManufacturerSelected","");

         }

        public void Saved()
        {
             Configuration.SaveSetting("UI_Setting", "Certified", CertifiedChecked ? "TRUE" : "FALSE");
             Configuration.SaveSetting("UI_Setting", "Configured", ConfiguredChecked ? "TRUE" : "FALSE"); 
             Configuration.SaveSetting("UI_Setting", "ManufacturerSelected", Mfg);
        }

    }

}
