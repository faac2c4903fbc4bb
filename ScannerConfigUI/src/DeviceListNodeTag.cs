/*
 * Tag object pairing a node kind code with an optional manufacturer and scanner record, so a tree
 * node can say what it stands for.
 */
namespace ScannerConfigUI {
    public class DeviceListNodeTag
    {
        public const int c_scannersRootNode = 0;
        public const int c_otherRootNode = 1;
        public const int c_mfgNode = 2;
        public const int c_scannerNode = 3;
        public const int c_fileImportNode = 4;
        public ScannerData.Manufacturer mfg;
        public ScannerData.ScannerInfo scanner;
        /// <summary>
        /// Holds one of the five c_ constants above; the constructor does not check the range.
        /// </summary>
        public int typ;
	
        public DeviceListNodeTag(int typIn,ScannerData.Manufacturer mfgIn,ScannerData.ScannerInfo scannerIn)
        {
            typ = typIn;
            mfg = mfgIn;
            scanner = scannerIn;
	    }

    }
}
