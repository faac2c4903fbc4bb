using System;
using System.Collections;          // ArrayList


using System.Runtime.InteropServices; // call outside dlls

namespace ScannerConfigUI
{
    /// <summary>
    /// Summary description for ScannerData.
    /// Holds the data model of the scanner list.
    /// </summary>
    public class ScannerData
    {
         // -----------------------------------------------------------------------
        // DLL functions

        // opens the library
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_Open();
        // closes the library
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_Close();
        // rebuilds the internal tables
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_UpdateScannerList();
        // DLL interface to get driver information from the registry
        // retrieves driver IDs and installed state
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int ScannerConfig_GetDriverInfo(bool bFirst,
                                                System.Text.StringBuilder lpName,
                                                int cbNameBuf,
                                                System.Text.StringBuilder lpMfr,
                                                int cbMfrBuf,
                                                System.Text.StringBuilder lpScannerName,
                                                int cbScannerNameBuf,
                                                out int nDriverInstalled,
                                                out int nIsCertified,
                                                out int nVRSSupportType);

        // returns non-zero if the certifed scanner list exists as given in the system registry
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_CertifiedListExists();


        // external - used to save the scanner list to disk
        [DllImport("KCL310.dll", CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int KCLSetProfileString(string iniSection, string inx, string scannerInfo, string iniFile);
        // external - retrieves the saved scanner list to disk
        [DllImport("KCL310.dll", CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int KCLGetProfileStringEx(string iniSection, string inx, string defaultVal, System.Text.StringBuilder scannerInfo, int bufSz, string iniFile, out int lpReserved);

        // -----------------------------------------------------------------------


        /// <summary>
        /// Constant for ScannerData() construction.
        /// </summary>
        public const int c_NoScanner = -1;

        /// <summary>
        /// The VRS support types of a driver, as ScannerInfo.VrsSupportType holds them
        /// (ScannerInfo.c_vrs_*), named by the source types each one offers.
        /// </summary>
        public enum DisplayableSupportTypes
        {
            SUPPORT_BI = ScannerInfo.c_vrs_isis,
            SUPPORT_MICR = ScannerInfo.c_vrs_twain,
            SUPPORT_AUTOFEED = ScannerInfo.c_vrs_kfxscsi,
            SUPPORT_BI_MICR_AUTOFEED = ScannerInfo.c_vrs_isisNoAipe,
            SUPPORT_BI_MICR = ScannerInfo.c_vrs_i600,
            SUPPORT_BI_AUTOFEED = ScannerInfo.c_vrs_i600Toggle,
            SUPPORT_TWAIN_BI_GRAY = ScannerInfo.c_vrs_fileImport
        }
        /// <summary>
        /// Ini file for scanner list.
        /// </summary>
        private const string c_strScannerINIFileName = "scannerlist.ini";
        /// <summary>
        /// Ini file section for scanner list.
        /// </summary>
        private const string c_strScannerINISection = "Scanners";

        /// <summary>
        /// While this is true, Serialize writes nothing and still reports success, and BuildList
        /// always rebuilds from the driver DLL instead of the saved file.
        /// </summary>
        private Boolean c_NoPersist = true;

        /// <summary>
        /// List of ScannerData.Manufacturer
        /// </summary>
        private ArrayList m_MfgList;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ScannerData()
            : this(c_NoScanner)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="i">Not used.</param>
        public ScannerData( int i )
        {
        }

        /// <summary>
        /// Checks for the existence of a certified scanner list on this PC.
        /// </summary>
        /// <returns>returns true if a list exists, false otherwise.
        /// </returns>
        public bool CertifiedListExists()
        {
            return ScannerConfig_CertifiedListExists() != 0;
        }

        /// <summary>
        /// Retrieves the scanner list from the disk.
        /// </summary>
        /// <returns>true if the load could find a load scanner list, false
        /// otherwise.
        /// </returns>
        public bool Deserialize()
        {
            string strFile = GetPersistedScannerListFileName();
            if (!System.IO.File.Exists(strFile))
            {
                return false;
            }
            ScannerInfo pScannerInfo;
            int iRecord = 0;

            // persistor does int to key conversion
            string strFilename = GetPersistedScannerListFileName();
            string sKey = iRecord.ToString();

            // The buffer starts at 200 characters with a 300 cap; 200 is also the size passed to
            // the profile call, so longer entries are cut off.
            System.Text.StringBuilder sbBuf = new System.Text.StringBuilder(200, 300);
            int version;
            // Records are stored under keys "0", "1", "2" and so on; reading stops at the first
            // key that fails or returns an empty value, so a gap in the numbering ends the load.
            int iRet = KCLGetProfileStringEx(c_strScannerINISection, sKey, " ", sbBuf, 200, strFilename, out version);
            // Returns true whenever the file exists, even if no record was read.
            while ((iRet == 0) && (sbBuf.Length != 0))
            {
                pScannerInfo = new ScannerInfo();

                pScannerInfo.Parse(sbBuf.ToString());
                iRecord++;

                // place the element in the list
                Manufacturer pMfr = FindManufacturer(pScannerInfo.Manufacturer);
                if (pMfr != null)
                {
                    pMfr.AddScanner(pScannerInfo);
                }
                else
                {
                    pMfr = new Manufacturer(pScannerInfo.Manufacturer);
                    pMfr.AddScanner(pScannerInfo);
                    AddManufacturer(pMfr);
                }

                // get next scanner list element
                sKey = iRecord.ToString();
                // A fresh buffer per record keeps text from the previous entry out of the next
                // read.
                sbBuf = new System.Text.StringBuilder(200, 300);
                int version1;
                iRet = KCLGetProfileStringEx(c_strScannerINISection, sKey, " ", sbBuf, 200, strFilename, out version1);
            }
            return true;
        }

        /// <summary>
        /// Returns the scanner list file name and path
        /// </summary>
        /// <returns>Returns the file name and path of the scanner list
        /// file.
        /// </returns>
        private string GetPersistedScannerListFileName()
        {
            // Missing folders are created on each call, so merely asking for the file name can
            // create directories under the common application data folder.
            string strLocalApp = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            if (!System.IO.Directory.Exists(strLocalApp))
            {
                System.IO.Directory.CreateDirectory(strLocalApp);
            }

            // This placeholder is always overwritten: strLocalApp is used as a path above, so the
            // null branch below is reached only if GetFolderPath returns null.
            string strFileName = new String(' ', 512);
            if (strLocalApp != null)
            {
                strFileName = strLocalApp;
                strFileName += "\\Galtarix";
                if (!System.IO.Directory.Exists(strFileName))
                {
                    System.IO.Directory.CreateDirectory(strFileName);
                }
                strFileName += "\\ScannerConfig";
                if (!System.IO.Directory.Exists(strFileName))
                {
                    System.IO.Directory.CreateDirectory(strFileName);
                }

                strFileName += "\\" + c_strScannerINIFileName;
            }
            else
            {
                strFileName = c_strScannerINIFileName;
            }
            return strFileName;

        }

        /// <summary>
        /// Saves the cached scanner list to disk.
        /// </summary>
        /// <returns>Returns true if successful, false otherwise.</returns>
        public bool Serialize()
        {
            if (c_NoPersist)
                return true;

            int nCount;
            int iRecord = 0;
            ScannerInfo pScannerInfo;
            Manufacturer pMfr;
            int iRet;

            if (m_MfgList == null)
            {
                return false;
            }

            nCount = m_MfgList.Count;
            iRecord = 0;

            string strFilename = GetPersistedScannerListFileName();

            // iterate the manufacturer list
            for (int i = 0; i < nCount; i++)
            {
                // get the manufacturer in question
                pMfr = (Manufacturer)m_MfgList[i];

                // iterate the scanner list for this manufacturer
                int scannerCount = pMfr.ScannerList.Count;
                // Keys run across all manufacturers in one sequence starting at "0", matching the
                // order Deserialize reads them; the return code of each write is ignored.
                for (int j = 0; j < scannerCount; j++)
                {
                    pScannerInfo = (ScannerInfo)pMfr.ScannerList[j];
                    string sKey = iRecord.ToString();
                    // ToString produces the '$'-separated record that Parse reads back.
                    iRet = KCLSetProfileString(c_strScannerINISection, sKey, pScannerInfo.ToString(), strFilename);
                    iRecord++;
                }
            }

            return true;
        }

        /// <summary>
        /// Called by the User interface to refresh the scanner list.  
        /// Calls Refresh() which
        /// actually creates the list.
        /// </summary>
        /// <returns>Returns zero if successful, nonzero otherwise.
        /// </returns>
        public int DoRefresh()
        {
            return Refresh();
        }

        /// <summary>
        /// Called by the User interface to create the scanner list.
        /// </summary>
        public int BuildList()
        {
            if (c_NoPersist)
                Refresh();
            // Always returns 1, whatever Refresh returned.
            return 1;
        }

        /// <summary>
        /// Rebuilds the scanner list according to information known to
        /// the operating system.  This function learns about installed
        /// scanners as well as installable scanners, since both are used
        /// to facilitate VRS configuration.
        /// </summary>
        /// <returns>The function returns non-zero if it failed, zero otherwise.
        /// </returns>

        private int Refresh()
        {
            // tell DLL to re-read the registry
            int rc = ScannerConfig_Open();
            if (0 != rc)
                return rc;
            rc = ScannerConfig_UpdateScannerList();
            if (0 != rc)
            {
                ScannerConfig_Close();
                return rc;
            }

            // Start from fresh for the new MfgList.
            if (m_MfgList != null)
                m_MfgList.Clear();

            bool bFirst = true;
            int driverInstalled = 0, iIsCertified = 0, nVRSSupportType = 0;
            // The same 100-character size is passed for all three buffers and must match their
            // capacity, or the DLL could write past them.
            int strlen = 100;

            // these set the buffer lengths for ScannerConfig_GetDriverInfo.
            System.Text.StringBuilder sbDriver = new System.Text.StringBuilder("", strlen);
            System.Text.StringBuilder sbMfr = new System.Text.StringBuilder("", strlen);
            System.Text.StringBuilder sbName = new System.Text.StringBuilder("", strlen);

            // iterate scanners/drivers retrieved from the operating system.
            // 0 when at the end of the list
            while (ScannerConfig_GetDriverInfo(   bFirst, 
                                                  sbDriver,
                                                  strlen,
                                                  sbMfr,
                                                  strlen,
                                                  sbName,
                                                  strlen,
                                                  out driverInstalled,
                                                  out iIsCertified,
                                                  out nVRSSupportType) == 0)
            {
                // Only the first call passes true so the DLL restarts its enumeration; later calls
                // continue from where it left off.
                bFirst = false;
                ScannerInfo pScannerInfo = new ScannerInfo();

                pScannerInfo.Manufacturer = sbMfr.ToString();  // mfr
                pScannerInfo.Name = sbName.ToString();     // scanner name
                pScannerInfo.Driver = sbDriver.ToString(); // driver name
                pScannerInfo.VRSCertified = iIsCertified != 0 ? true : false;
                pScannerInfo.DriverInstalled = driverInstalled != 0 ? true : false;
                pScannerInfo.VrsSupportType = nVRSSupportType;

                Manufacturer pMfr = FindManufacturer(pScannerInfo.Manufacturer);
                if (pMfr != null)
                {
                    pMfr.AddScanner(pScannerInfo);
                }
                else
                {
                    pMfr = new Manufacturer(pScannerInfo.Manufacturer);
                    pMfr.AddScanner(pScannerInfo);
                    AddManufacturer(pMfr);
                }
            }
            // Manufacturers are sorted by name and then each one's scanners by name, so display
            // order does not depend on the registry order.
            Sort();
            // close the dll
            ScannerConfig_Close();
            return 0;
        }

        /// <summary>
        /// Sorts the manufacturer list based upon the manufacture name.
        /// </summary>
        private void Sort()
        {
            if (m_MfgList == null)
                return;


            ManufacturerComparer mcmp = new ManufacturerComparer();
            m_MfgList.Sort(mcmp);

            // sort the scanner list
            Manufacturer pMfr;
            int iCount = m_MfgList.Count;
            ScannerInfoComparer comparer = new ScannerInfoComparer();
            for (int i = 0; i < iCount; i++)
            {
                pMfr = (Manufacturer)m_MfgList[i];
                if (pMfr.ScannerList != null)
                {
                    pMfr.ScannerList.Sort(comparer);
                }
            }
        }


        /// <summary>
        /// Adds a manufacturer to the list.
        /// Creates the list if this is the first element in the list.
        /// </summary>
        /// <param name="mfg">Mfg to add</param>
        private void AddManufacturer(Manufacturer mfg)
        {
            if (m_MfgList == null)
                m_MfgList = new ArrayList();
            m_MfgList.Add(mfg);
        }

        /// <summary>
        /// Looks for a named manufacturer in the list.
        /// </summary>
        /// <param name="mfg">The name of the manufacturer to find</param>
        /// <returns>The Manufacturer, null if not found.</returns>
        private Manufacturer FindManufacturer(string mfg)
        {
            // Returns null both for an empty list and for an unknown name; matching uses string
            // equality, so case must agree.
            if (m_MfgList == null)
                return null;
            int i = 0;
            for (; i < m_MfgList.Count; i++)
            {
                Manufacturer pMfr = (Manufacturer)m_MfgList[i];
                if (pMfr.Name == mfg)
                    return pMfr;
            }
            return null;
        }

        /// <summary>
        /// Simple utility function that determines if the scanner by given name (pretty name) is in the
        /// scanner list.
        /// </summary>
        /// <param name="scannerName">The pretty name of the scanner in question.</param>
        /// <returns>true, if the scanner by given name exists in list, false otherwise.</returns>
        public bool ScannerExists(string scannerName)
        {
            if (m_MfgList == null)
                return false;
            int i = 0;
            for (; i < m_MfgList.Count; i++)
            {
                Manufacturer pMfr = (Manufacturer)m_MfgList[i];

                for (int iCounter = 0; iCounter < pMfr.ScannerList.Count; iCounter++)
                {
                    ScannerInfo pScannerInfo = (ScannerInfo)pMfr.ScannerList[iCounter];
                    // Matches the display name only, case-sensitively; the driver name is not
                    // checked.
                    if (pScannerInfo.Name.Equals(scannerName))
                        return true;
                }
            }
            return false;
        }

        // accessor functions
        /// <summary>
        /// Provides access to the list of manufacturers (and consequently all 
        /// the installed and possibly installed scanners) in the system.
        /// </summary>
        /// <returns>Returns an array list of manufacturers.</returns>
        public ArrayList GetManufacturers()
        {
            // Returns the live list, or null until a refresh or load has added a manufacturer.
            return m_MfgList;
        }

        #region scannerinfo comparer for sorts
        /// <summary>
        /// Assists in sorting of the scanner list.
        /// </summary>
        public class ScannerInfoComparer : System.Collections.IComparer
        {
            public int Compare(Object x, Object y)
            {
                // Both arguments are type-checked so a mixed list fails with an ArgumentException
                // instead of an invalid cast.
                if (!(x is ScannerInfo))
                    throw (new ArgumentException("Object is not of type ScannerInfo."));
                ScannerInfo pSI1 = (ScannerInfo)x;

                if (!(y is ScannerInfo))
                    throw (new ArgumentException("Object is not of type ScannerInfo."));
                ScannerInfo pSI2 = (ScannerInfo)y;

                return pSI1.CompareTo(pSI2);
            }
        }
        #endregion
        #region manufacturer comparer for sorts
        /// <summary>
        /// Assists in sorting of the manufacturer list.
        /// </summary>
        public class ManufacturerComparer : System.Collections.IComparer
        {
            public int Compare(Object x, Object y)
            {
                Manufacturer pMfr1;
                Manufacturer pMfr2;

                if (x is Manufacturer)
                    pMfr1 = x as Manufacturer;
                else
                    throw (new ArgumentException("Object is not of type Manufacturer."));

                if (y is Manufacturer)
                    pMfr2 = y as Manufacturer;
                else
                    throw (new ArgumentException("Object is not of type Manufacturer."));

                return pMfr1.CompareTo(pMfr2);
            }
        }
        #endregion
        #region Manufacturer Class
        /// <summary>
        /// The ScannerManufacturer class
        /// </summary>
        public class Manufacturer : System.IComparable
        {
            public int CompareTo(object obj)
            {
                if (obj is Manufacturer)
                {
                    Manufacturer o2 = (Manufacturer)obj;
                    // String.CompareTo uses culture-sensitive ordering; a null Name on this side
                    // throws, a null on the other side sorts first.
                    return this.Name.CompareTo(o2.Name);
                }
                else
                    throw new ArgumentException("Object is not a Manufacturer.");
            }
            public int CompareTo(Manufacturer mfg2)
            {
                return this.Name.CompareTo(mfg2.Name);
            }

            private string m_strMfgName;
            // list of ScannerInfo
            private ArrayList m_Scanners;

            /// <summary>
            /// Construction with the manufacture name.
            /// </summary>
            /// <param name="name">Name of the manufacturer.</param>
            public Manufacturer(string name)
            {
                m_strMfgName = name;
                m_Scanners = new ArrayList();
            }
            /// <summary>
            /// Construction without the manufacture name.
            /// </summary>
            public Manufacturer()
                : this(null)
            {
            }
            /// <summary>
            /// Adds a scanner to the scanner list for this manufacturer.
            /// </summary>
            /// <param name="ci">The info you want added.</param>
            public void AddScanner(ScannerInfo ci)
            {
                m_Scanners.Add(ci);
            }
            public string Name
            {
                get
                {
                    return m_strMfgName;
                }
            }

            // accessors	
            public ArrayList ScannerList
            {
                get
                {
                    return m_Scanners;
                }
            }
        }
        #endregion  // ScannerManufacturer
        #region ScannerInfo Class
        /// <summary>
        /// Describes the scanner/driver.
        /// </summary>
        public class ScannerInfo : System.IComparable
        {
            // class public constants:
            // Identifies the driver as an ISIS driver
            public const int c_source_isis_vrs_aipe = 11;
            public const int c_source_isis_vrs = 12;
            public const int c_source_isis_aipe = 13;
            public const int c_source_isis = 14;        // no vrs
            // Identifies the driver as a TWAIN driver
            public const int c_source_twain_vrs_aipe = 21;
            public const int c_source_twain_vrs = 22;
            public const int c_source_twain_aipe = 23;
            public const int c_source_twain = 24;       // no vrs
            // Identifies the driver as the Galtarix SCSI driver
            public const int c_source_kfxscsi_aipe = 31;
            public const int c_source_kfxscsi = 32;     // no vrs
            // Identifies the input source as an import from disk
            public const int c_source_file_import_aipe = 71;
            public const int c_source_file_import = 72;

            public const string c_str_source_isis_vrs_aipe = "Software VRS -- ISIS scanning with Image Processing (AIPE)";
            public const string c_str_source_isis_vrs = "Software VRS -- ISIS scanning";
            public const string c_str_source_isis_aipe = "ISIS scanning with Image Processing (AIPE)";
            public const string c_str_source_isis = "ISIS scanning";

            public const string c_str_source_twain_vrs_aipe = "Software VRS -- TWAIN scanning with Image Processing (AIPE)";
            public const string c_str_source_twain_vrs = "Software VRS -- TWAIN scanning";
            public const string c_str_source_twain_aipe = "TWAIN scanning with Image Processing (AIPE)";
            public const string c_str_source_twain = "TWAIN scanning";

            public const string c_str_source_kfxscsi_aipe = "Hardware VRS -- SCSI scanning with Image processing (AIPE)";
            public const string c_str_source_kfxscsi = "Hardware  VRS -- SCSI scanning";

            public const string c_str_source_file_import_aipe = "Galtarix Software -- Import from disk with image processing";
            public const string c_str_source_file_import = "Galtarix Software -- Import from disk without image processing";

            // Specifies the type of VRS available with a driver.  
            public const int c_vrs_isis = 1;    // indicates ISIS software VRS support is available.
            public const int c_vrs_twain = 2;   // indicates TWAIN software VRS support is available.
            public const int c_vrs_kfxscsi = 3; // indicates SCSI hardware VRS support is available.  Future.
            public const int c_vrs_isisNoAipe = 4;
            public const int c_vrs_i600 = 5;    // indicates i600 VRS (SCSI) support is available.
            public const int c_vrs_i600Toggle = 6; // indicates i600 VRS (USB) support is aalready by the i600 toggle.
            public const int c_vrs_fileImport = 7; // indicates that VRS support is selected for the "File Import" option.
            
            /// <summary>
            /// Fields are joined with this character, so a driver, manufacturer or scanner name
            /// that contains '$' or '=' will not read back correctly.
            /// </summary>
            private const char cDELIM = '$';

            private const string CSTRTagDriverName = "Name";
            private const string CSTRTagDriverType = "Type";
            private const string CSTRMfg = "Mfg";
            private const string CSTRTagDriverPrettyName = "PrettyName";
            private const string CSTRTagVRSCert = "VRSCert";
            private const string CSTRTagInstalled = "Installed";

            public const string c_strYes = "Yes";
            public const string c_strNo = "No";

            private string m_strMfg;
            private string m_strName;
            private string m_strDriver;
            private bool m_bVRSCertified;
            private bool m_bDriverInstalled;

            public int CompareTo(object obj)
            {
                if (obj is ScannerInfo)
                {
                    ScannerInfo o2 = (ScannerInfo)obj;
                    return this.Name.CompareTo(o2.Name);
                }
                else
                    throw new ArgumentException("Object is not a ScannerInfo.");
            }

            public int CompareTo(ScannerInfo si2)
            {
                return this.Name.CompareTo(si2.Name);
            }
            // construction
            public ScannerInfo()
            {
            }

            /// <summary>
            /// ToString
            /// </summary>
            /// <returns>Returns this object's string representation.</returns>
            public override string ToString()
            {
                // Output looks like:
                // Name=drv$Type=1$Mfg=ACME$PrettyName=Scanner$VRSCert=Yes$Installed=No, with no
                // trailing delimiter.
                string _strInfo = "";

                _strInfo += CSTRTagDriverName + "=" + m_strDriver + cDELIM;

                _strInfo += CSTRTagDriverType + "=";
                _strInfo += m_nVrsSupportType;
                _strInfo += cDELIM;

                _strInfo += CSTRMfg + "=" + m_strMfg + cDELIM;

                _strInfo += CSTRTagDriverPrettyName + "=" + m_strName + cDELIM;


                _strInfo += CSTRTagVRSCert + "=";
                if (m_bVRSCertified)
                    _strInfo += c_strYes;
                else
                    _strInfo += c_strNo;
                _strInfo += cDELIM;

                _strInfo += CSTRTagInstalled + "=";
                if (m_bDriverInstalled)
                    _strInfo += c_strYes;
                else
                    _strInfo += c_strNo;

                return _strInfo;
            }
            /// <summary>
            /// Fills this scanner info object from a saved scanner list entry.
            /// </summary>
            /// <param name="s">String with the format: Name=driver_name$Type=1$Mfg=ACME$PrettyName=scanner_name$VRSCert=No$Installed=Yes
            /// </param>
            public void Parse(string s)
            {
                // Splitting on both '$' and '=' turns the record into alternating tag and value
                // items; each tag consumes the next item as its value.
                string[] sa = s.Split(new char[] { '$', '=' });
                for (int i = 0; i < sa.Length; i++)
                {
                    if (sa[i] == CSTRTagDriverName)
                    {
                        i++;
			            // A tag at the very end with no value leaves the field unchanged.
			            if (i < sa.Length )
                        {
                            string st = sa[i];
                            m_strDriver = st;
			            }
                    }
                    else if (sa[i] == CSTRTagDriverType)
                    {
                        i++;
			            if( i < sa.Length )
                        {
                            string st = sa[i];
                            // Types 1 to 7 (7 is the file-import type) are restored; anything
                            // else becomes -1.
                            if( "1" == st )
                            {
                                m_nVrsSupportType = c_vrs_isis;
                            }
                            else if( "2" == st )
                            {
                                m_nVrsSupportType = c_vrs_twain;
                            }
                            else if( "3" == st )
                            {
                                m_nVrsSupportType = c_vrs_kfxscsi;
                            }
                            else if( "4" == st )
                            {
                                m_nVrsSupportType = c_vrs_isisNoAipe;
                            }
                            else if( "5" == st )
                            {
                                m_nVrsSupportType = c_vrs_i600;
                            }
                            else if( "6" == st )
                            {
                                m_nVrsSupportType = c_vrs_i600Toggle;
                            }
                            else if( "7" == st )
                            {
                                m_nVrsSupportType = c_vrs_fileImport;
                            }
                            else
                            {
                                m_nVrsSupportType = -1; //set it to default value.  
                            }
			            }
                    }
                    else if (sa[i] == CSTRMfg)
                    {
                        i++;
			            if( i < sa.Length )
                        {
                            string st = sa[i];
                            m_strMfg = st;
			            }
                    }
                    else if (sa[i] == CSTRTagDriverPrettyName)
                    {
                        i++;
			            if( i < sa.Length )
                        {
                            string st = sa[i];
                            m_strName = st;
			            }
                    }
                    else if (sa[i] == CSTRTagVRSCert)
                    {
                        i++;
			            if( i < sa.Length )
                        {
                            string st = sa[i];
                            // Only the exact string "Yes" counts as true; anything else, including
                            // "yes", reads as false.
                            if( c_strYes == st )
                            {
                                m_bVRSCertified = true;
                            }
                            else
                            {
                                m_bVRSCertified = false;
                            }
			            }
                    }
                    else if (sa[i] == CSTRTagInstalled)
                    {
                        i++;
			            if( i < sa.Length )
                        {
                            string st = sa[i];
                            if( c_strYes == st )
                            {
                                m_bDriverInstalled = true;
                            }
                            else
                            {
                                m_bDriverInstalled = false;
                            }
			            }
                    }
                }
            }

               	

            public string Manufacturer
            {
                get
                {
                    return m_strMfg;
                }
                set
                {
                    m_strMfg = value;
                }
            }
            public string Name
            {
                get
                {
                    return m_strName;
                }
                set
                {
                    m_strName = value;
                }
            }
            public string Driver
            {
                get
                {
                    return m_strDriver;
                }
                set
                {
                    m_strDriver = value;
                }
            }
            public bool VRSCertified
            {
                get
                {
                    return m_bVRSCertified;
                }
                set
                {
                    m_bVRSCertified = value;
                }
            }
            public bool DriverInstalled
            {
                get
                {
                    return m_bDriverInstalled;
                }
                set
                {
                    m_bDriverInstalled = value;
                }
            }
	        /// <summary>
	        /// -1 means no VRS support type is known; it is also what Parse stores for an
	        /// unrecognized type.
	        /// </summary>
	        private int m_nVrsSupportType = -1;
            public int VrsSupportType
            {
                get
                {
                    return m_nVrsSupportType;
                }
                set
                {
                    m_nVrsSupportType = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// ScannerInfo class that handles file import as a pseudo scanner ("scanner" = "file import").
        /// </summary>
        public class FileImport : ScannerInfo
        {
            /// <summary>
            /// Constructs a ScannerInfo instance to handle file import as a pseudo scanner ("scanner" = "file import").
            /// </summary>
            public FileImport()
                : base()
            {
                // File import is listed as a built-in pseudo scanner that is always installed and
                // certified, with its own VRS type.
                this.Name = "File Import";
                Driver = "disk.kpm";
                Manufacturer = "Galtarix";
                VRSCertified = true;
                DriverInstalled = true;
                VrsSupportType = c_vrs_fileImport;
            }
        }

    }// ScannerData
}// namespace ScannerConfigUI
