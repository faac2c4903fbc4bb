/*
 * Handles the main form's ribbon commands: choosing the output file type and compression,
 * scanning, saving, viewing and help, and reacting to the document manager's save progress. Ribbon
 * clicks go through one guarded dispatcher that forwards most actions to the commands manager and
 * keeps the settings and the per-type FileTypes list in step with the ribbon buttons. A save
 * starts in MainForm_SaveDocument, which picks how to get the target name from ScanOutputAppType,
 * raises m_bSaveAndExit and m_bSavingInProgress, and then calls SaveAll with the form's
 * cancellation token. DocumentManager_DocumentSaved later reads those flags to end the save, and
 * may close the form. In the SDK path, MainForm_SaveDialog_FileOk checks the chosen name's length
 * and any existing files before the save dialog is allowed to close.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;

using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.FSC.Shared;
using Galtarix.VRS.UI.Common;
using Galtarix.VRS.UI.Common.DocumentManager;
using Galtarix.VRS.UI.Common.JobBaseManager;
using Galtarix.VRS.UI.Common.Utilities;
using Galtarix.VRS.UI.MainFormFS.Properties;
using GaltarixVRS.Common;

using Galtarix.Vrs.Ocr;

namespace Galtarix.VRS.UI.MainFormFS.Forms
{
    /// <summary>
    /// Represents the Main Form.
    /// </summary>
    public partial class MainForm : RibbonForm, IKeyboardActor
    {
       /// <summary>
       /// Applies a file type chosen in the gallery: its stored compression and multi-page values
       /// become the current settings, every other item in the first gallery group is unchecked,
       /// and the commands manager receives the type, the checked compression and the multi-page
       /// state.
       /// </summary>
       private void galleryDropDown_Home_File_Type_GalleryItemClick(object sender, GalleryItemClickEventArgs e)
        {
            // get information, from output file type and compression format
            Galtarix.Eclipse.Toolkit.Storage.OutputType outputType = UtilityHelper.GetOutputType(e.Item.Tag.ToString());
            // The compression and page mode remembered for this type replace the current settings,
            // so switching back to a type restores what was last set for it.
            FileTypeInformation fileTypeInformation = GetFileTypeInformation(outputType);

            // Update FileTypeSettings
            _applicationSettings.OutputFileCompression = fileTypeInformation.CompressionFormat;
            _applicationSettings.IsMultiPage = fileTypeInformation.IsMultiPage;

            foreach (GalleryItem item in galleryDropDown_Home_File_Type.Gallery.Groups[0].Items)
            {
                if (item != e.Item)
                {
                    item.Checked = false;
                }
            }
            // The checked compression button is read only after the group state has been updated
            // for the clicked item.
            this.UpdateFileTypeGroupItemsState(e.Item);

            BarItem checkedItem = this.GetCheckedCompressionFormat();
            // The Tag is parsed again here; when no compression button is checked,
            // CompressionFormat_Invalid is sent instead of a format.
            this._commandsManager.SetOutFileType(UtilityHelper.GetOutputType(e.Item.Tag.ToString()),
                checkedItem != null ? UtilityHelper.GetCompressionFormat(checkedItem.Name) : CompressionFormat.CompressionFormat_Invalid);

            // The multi-page state sent comes from the Multipage button's pressed state, not from
            // the IsMultiPage value assigned above.
            this._commandsManager.SetMultiPageType(this.barButtonItem_Home_File_Multipage.Down);
        }

        /// <summary>
        /// Interlocked.Exchange lets a click through only when the flag was 0 and sets it to 1 in
        /// the same step. A click that arrives while a command is still running, for example while
        /// a modal dialog is open, is dropped rather than queued. The flag goes back to 0 in
        /// finally, even when a command throws. Items matched by no branch do nothing.
        /// </summary>
        private void ribbon_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (Interlocked.Exchange(ref m_nDisableRibbonItemClickEvent, 1) == 0)
            {
                try
                {
                    // Home : Scan group
                    if (e.Item == barButtonItem_Home_Scan_ScanOne)
                    {
                        this._commandsManager.ScanOne();
                    }
                    else if (e.Item == barButtonItem_Home_Scan_ScanAll)
                    {
                        this._commandsManager.ScanAll();
                    }
                    else if (e.Item == barButtonItem_Home_Scan_Stop)
                    {
                        this._commandsManager.StopScan();
                        // The Stop button is disabled as soon as the stop is requested, so it
                        // cannot be pressed again while scanning winds down.
                        barButtonItem_Home_Scan_Stop.Enabled = false;
                    }
                    // Home : File group
                    else if (e.Item == barButtonItem_Home_File_Delete)
                    {
                        this._commandsManager.Delete();
                    }
                    else if (e.Item == barButtonItem_Home_File_Import)
                    {
                        this._commandsManager.Open();
                    }
                    else if (e.Item == barButtonItem_Home_File_Options)
                    {
                        
                            // Opens the OCR options for whichever file type is checked in the
                            // gallery; ShowFileOptionsEngine decides whether that type has any.
                            GalleryItem checkedItem = GetCheckedFileType();
                            ShowFileOptionsEngine(checkedItem);

                    }
                    else if (e.Item == barButtonItem_Home_File_SaveAll)
                    {
                        // The DialogResult returned by the save is not used here; the save itself
                        // reports its outcome through DocumentManager_DocumentSaved.
                        MainForm_SaveDocument();
                    }
                    else if (e.Item == barButtonItem_Home_File_Type_CCITTGroup4 ||
                        e.Item == barButtonItem_Home_File_Type_Uncompressed ||
                        e.Item == barButtonItem_Home_File_Type_CCITTGroup3 ||
                        e.Item == barButtonItem_Home_File_Type_CCITTGroup3_2D ||
                        e.Item == barButtonItem_Home_File_Type_TIFF2 ||
                        e.Item == barButtonItem_Home_File_Type_LZW ||
                        e.Item == barButtonItem_Home_File_Type_JPEG ||
                        e.Item == barButtonItem_Home_File_Type_JPEGTN2 ||
                        e.Item == barButtonItem_Home_File_Type_PackBytes ||
                        e.Item == barButtonItem_Home_File_Type_DeflateInflate)
                    {
                        // A compression button toggles. When the click leaves it pressed, its Name
                        // maps to a format; when the click releases it, CompressionFormat_Invalid
                        // is sent. The checked type's FileTypes entry is then updated so the
                        // choice is kept for that type.
                        this._commandsManager.SetCompressionFormatType(
                            (e.Item as BarButtonItem).Down ? UtilityHelper.GetCompressionFormat(e.Item.Name) : CompressionFormat.CompressionFormat_Invalid);

                        GalleryItem checkedItem = GetCheckedFileType();
                        UpdateCompressFormatGroupItemsState(checkedItem);
                        UpdateFileTypes(checkedItem);

                    }
                    else if (e.Item == barButtonItem_Home_File_Multipage)
                    {
                        // After the multi-page change, UpdateFileTypes stores the current settings
                        // under the checked file type.
                        this._commandsManager.SetMultiPageType(barButtonItem_Home_File_Multipage.Down);
                        GalleryItem checkedItem = GetCheckedFileType();
                        UpdateFileTypes(checkedItem);
                    }
                    // Home : Image Quality group
                    else if (e.Item == barButtonItem_Home_ImageQuality_VRSSettings)
                    {
                        // When a current page exists, its output file name, if not empty, is saved
                        // as the current image path before the viewer opens. The views are
                        // switched thumbnail, VIV, SIV, thumbnail around ShowVIV.
                        if (_documentManager.PageCount > 0 && _documentManager.CurrentPage != null)
                        {
                            if (_documentManager.CurrentPage.OutputFileName.Length > 0)
                            {
                                this._scanMgr.ScanSettings.SaveCurrentImagePath(_documentManager.CurrentPage.OutputFileName);
                            }

                            this._commandsManager.SwitchToThumbnail();
                            this._commandsManager.ShowVIV();
                            this._commandsManager.SwitchToSIV();
                            this._commandsManager.SwitchToThumbnail();
                            // TopMost is raised and then cleared around BringToFront and Activate,
                            // so the form comes in front of the viewer and takes focus without
                            // staying always on top.
                            TopLevel = true;
                            TopMost = true;
                            BringToFront();
                            Activate();
                            TopMost = false;
                        }
                        else
                        {
                            // With no pages, or no current page, only the viewer is shown and the
                            // views are not switched.
                            this._commandsManager.ShowVIV();
                            TopLevel = true;
                            TopMost = true;
                            BringToFront();
                            Activate();
                            TopMost = false;
                        }
                    }
                    // Home : Scanner group
                    else if (e.Item == barButtonItem_Home_Scanner_Select)
                    {
                        this._commandsManager.ShowScannerSelection();
                    }
                    // ScanSettings : Barcode group
                    else if (e.Item == barButtonItem_ScanSettings_BarCode_Types_Aztec ||
                        e.Item == barButtonItem_ScanSettings_BarCode_Types_Codabar ||
                        e.Item == barButtonItem_ScanSettings_BarCode_Types_Code128 ||
                        e.Item == barButtonItem_ScanSettings_BarCode_Types_Code39 ||
                        e.Item == barButtonItem_ScanSettings_BarCode_Types_Code93 ||
                        e.Item == barButtonItem_ScanSettings_BarCode_Types_DataMatrix ||
                        e.Item == barButtonItem_ScanSettings_BarCode_Types_EAN ||
                        e.Item == barButtonItem_ScanSettings_BarCode_Types_Interleaved2of5 ||
                        e.Item == barButtonItem_ScanSettings_BarCode_Types_PDF417 ||
                        e.Item == barButtonItem_ScanSettings_BarCode_Types_PostNet ||
                        e.Item == barButtonItem_ScanSettings_BarCode_Types_QR ||
                        e.Item == barButtonItem_ScanSettings_BarCode_Types_UPCA ||
                        e.Item == barButtonItem_ScanSettings_BarCode_Types_UPCE ||
                        e.Item == barButtonItem_ScanSettings_BarCode_Types)
                    {
                        // Any single barcode type button, and the parent Types button, lead to the
                        // same SetBarcodeTypes call.
                        SetBarcodeTypes();
                    }
                    // Resources : Support group
                    else if (e.Item == barButtonItem_Resources_Support_Help)
                    {
                        _commandsManager.ShowHelp();
                    }
                    else if (e.Item == barButtonItem_Resources_Support_About)
                    {
                        // A form shown with ShowDialog is not disposed when it closes, so the
                        // dialog is disposed once it returns.
                        OEMAboutDialog dialog = new OEMAboutDialog();
                        dialog.ShowDialog(this);
                        dialog.Dispose();
                    }
                    else if (e.Item == barButtonItem_Resources_Galtarix_LearnMore)
                    {
                        _commandsManager.ShowLearnMore();
                    }
                    // Administration : Information group
                    else if (e.Item == barButtonItem_ApplicationMenu_AdminConsole)
                    {
                        _commandsManager.ShowAdminConsole();
                    }
                    else if (e.Item == barButtonItem_ApplicationMenu_Exit)
                    {
                        // Close raises the form's normal closing events.
                        this.Close();
                    }
                }
                finally
                {
                    // Clears the guard so that the next ribbon click is handled.
                    Interlocked.Exchange(ref m_nDisableRibbonItemClickEvent, 0);
                }
            }
        }

        
        /// <summary>
        /// Gets the target name and type according to ScanOutputAppType and starts SaveAll when a
        /// save is due. Returns None when the app type matches no branch, the dialog's result for
        /// the WPF and SDK types, and OK for ClientDefined, EMC and PrintPreview, which save
        /// without asking.
        /// </summary>
        private DialogResult MainForm_SaveDocument()
        {
            DialogResult result = DialogResult.None;
            // Set only in the SDK branch, when the chosen extension maps to a type absent from
            // FileTypes; SaveAll then receives it instead of the stored OutputFileType.
            Galtarix.Eclipse.Toolkit.Storage.OutputType? unsavableOutputType = null;

            bool bItMustSave = false;
            if (_applicationSettings.ScanOutputAppType == FastScanOutputAppType.FastScanOutputAppType_SDK ||
                _applicationSettings.ScanOutputAppType == FastScanOutputAppType.FastScanOutputAppType_FastScanWPF)
            {
                // The checked gallery item's Tag becomes a lower-case extension, e.g. a Tag of
                // "PDF" gives ".pdf", which selects the file type in the dialog.
                GalleryItem checkedItem = GetCheckedFileType();
                string outputTypeInTag = string.Format(".{0}", checkedItem.Tag);
                outputTypeInTag = outputTypeInTag.ToLower();

                if (_applicationSettings.ScanOutputAppType == FastScanOutputAppType.FastScanOutputAppType_FastScanWPF)
                {
                    // The save form is prefilled with the default name, the output folder, the
                    // checked type and the page count; on OK, its name and extension replace the
                    // settings.
                    SaveAsForm save = new SaveAsForm();
                    save.FileName = Resources.Default_File_Name;
                    save.FolderPath = _applicationSettings.OutputScannedImagePath;
                    save.SetSelectedFileType(outputTypeInTag);
                    save.PageCount = _documentManager.PageCount;
                    result = save.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        bItMustSave = true;
                        // Trim removes leading and trailing spaces and dots, e.g. " .tif" gives
                        // "tif", which is the form GetOutputType is given here.
                        string ext = save.Extension.Trim(" .".ToCharArray());
                        _applicationSettings.DefaultOutputScannedImageName = save.FileName;
                        _applicationSettings.OutputFileType = UtilityHelper.GetOutputType(ext);
                        // Every PDF type forces multi-page output; any other type, TIF included,
                        // is saved one page per file in this branch.
                        if (_applicationSettings.OutputFileType == Galtarix.Eclipse.Toolkit.Storage.OutputType.OutputType_PDFImageOnTextS)
                        {
                            _applicationSettings.IsMultiPage = true;
                        }
                        else if (_applicationSettings.OutputFileType ==
                            Galtarix.Eclipse.Toolkit.Storage.OutputType.OutputType_PDF ||
                            _applicationSettings.OutputFileType == Galtarix.Eclipse.Toolkit.Storage.OutputType.OutputType_PDFImageOnText)
                        {
                            _applicationSettings.IsMultiPage = true;
                        }
                        else
                        {
                            _applicationSettings.IsMultiPage = false;
                        }
                    }
                    else
                    {
                        bItMustSave = false;
                    }
                    // The form is disposed in both the OK and the cancel paths.
                    save.Dispose();
                }
                else if (_applicationSettings.ScanOutputAppType == FastScanOutputAppType.FastScanOutputAppType_SDK)
                {
                    // AddExtension is false, so the typed name is kept as it is. OverwritePrompt
                    // is false because MainForm_SaveDialog_FileOk does its own existence check,
                    // which also covers numbered per-page files. RestoreDirectory puts the
                    // process's current directory back after the dialog closes.
                    using (SaveFileDialog dlg = new SaveFileDialog())
                    {
                        dlg.AddExtension = false;
                        dlg.RestoreDirectory = true;
                        dlg.OverwritePrompt = false;
                        VrsStrings vrsStrings = VrsStrings.GetInstance();
                        string strFilter;
                        // The filter gets a localized label for known extensions, e.g. ".pdf"
                        // gives "<PDF label>|*.pdf"; an unknown extension such as ".gif" gives
                        // ".gif (*.gif)|*.gif".
                        if (String.Compare(".pdf", outputTypeInTag, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strFilter = string.Format("{0}|*{1}", vrsStrings.File_Type_PDF, outputTypeInTag);
                        }
                        else if (String.Compare(".tif", outputTypeInTag, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strFilter = string.Format("{0}|*{1}", vrsStrings.File_Type_TIF, outputTypeInTag);
                        }
                        else if (String.Compare(".jpg", outputTypeInTag, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strFilter = string.Format("{0}|*{1}", vrsStrings.File_Type_JPG_JPEG, outputTypeInTag);
                        }
                        else if (String.Compare(".png", outputTypeInTag, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strFilter = string.Format("{0}|*{1}", vrsStrings.File_Type_PNG, outputTypeInTag);
                        }
                        else if (String.Compare(".bmp", outputTypeInTag, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strFilter = string.Format("{0}|*{1}", vrsStrings.File_Type_BMP, outputTypeInTag);
                        }
                        else if (String.Compare(".docx", outputTypeInTag, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strFilter = string.Format("{0}|*{1}", vrsStrings.File_Type_DOCX, outputTypeInTag);
                        }
                        else if (String.Compare(".pptx", outputTypeInTag, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strFilter = string.Format("{0}|*{1}", vrsStrings.File_Type_PPTX, outputTypeInTag);
                        }
                        else if (String.Compare(".xlsx", outputTypeInTag, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strFilter = string.Format("{0}|*{1}", vrsStrings.File_Type_XLSX, outputTypeInTag);
                        }
                        else
                        {
                            strFilter = string.Format("{0} (*{1})|*{2}", outputTypeInTag, outputTypeInTag, outputTypeInTag);
                        }
                        dlg.Filter = strFilter;
                        dlg.InitialDirectory = _applicationSettings.OutputScannedImagePath;
                        dlg.FileName = Resources.Default_File_Name;
                        dlg.DefaultExt = outputTypeInTag;
                        // The FileOk handler runs before the dialog closes, and setting Cancel
                        // there keeps the dialog open. It is attached only for this one dialog and
                        // detached after it closes.
                        dlg.FileOk += new System.ComponentModel.CancelEventHandler(MainForm_SaveDialog_FileOk);
                        bItMustSave = false;
                        result = dlg.ShowDialog(this);
                        if (DialogResult.OK == result)
                        {
                            bItMustSave = true;
                            // The folder and base name are stored separately, e.g.
                            // "C:\Out\scan.pdf" gives "C:\Out" and "scan". The extension list that
                            // selects multi-page output matches the one MainForm_SaveDialog_FileOk
                            // uses to choose between one file and numbered files.
                            _applicationSettings.OutputScannedImagePath = Path.GetDirectoryName(dlg.FileName);
                            _applicationSettings.DefaultOutputScannedImageName = Path.GetFileNameWithoutExtension(dlg.FileName);
                            string ext = Path.GetExtension(dlg.FileName);
                            if (String.Compare(".pdf", ext, StringComparison.OrdinalIgnoreCase) == 0 ||
                                String.Compare(".tif", ext, StringComparison.OrdinalIgnoreCase) == 0 ||
                                String.Compare(".docx", ext, StringComparison.OrdinalIgnoreCase) == 0 ||
                                String.Compare(".pptx", ext, StringComparison.OrdinalIgnoreCase) == 0 ||
                                String.Compare(".xlsx", ext, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                _applicationSettings.IsMultiPage = true;
                            }
                            else
                            {
                                _applicationSettings.IsMultiPage = false;
                            }
                            // The leading dot is trimmed, e.g. ".docx" gives "docx", before the
                            // extension is mapped to an OutputType.
                            ext = ext.Trim(" .".ToCharArray());
                            Galtarix.Eclipse.Toolkit.Storage.OutputType outputType = UtilityHelper.GetOutputType(ext);
                            // Only a type of the file types becomes the output type kept for the next
                            // start; any other goes to the save alone, which refuses it.
                            if (_applicationSettings.FileTypes.Exists(fileType => fileType.FileType == outputType))
                            {
                                _applicationSettings.OutputFileType = outputType;
                            }
                            else
                            {
                                unsavableOutputType = outputType;
                            }
                        }

                        // Removing a new delegate instance detaches the handler, because delegates
                        // compare equal when their target and method match.
                        dlg.FileOk -= new System.ComponentModel.CancelEventHandler(MainForm_SaveDialog_FileOk);
                    }
                }
            }
            else if (_applicationSettings.ScanOutputAppType == FastScanOutputAppType.FastScanOutputAppType_ClientDefined ||
                _applicationSettings.ScanOutputAppType == FastScanOutputAppType.FastScanOutputAppType_EMC ||
                 _applicationSettings.ScanOutputAppType == FastScanOutputAppType.FastScanOutputAppType_PrintPreview)
            {
                // These app types supply their own output location, so the save starts without a
                // dialog.
                bItMustSave = true;
                result = DialogResult.OK;
            }

            if (bItMustSave)
            {
                // The bar's range runs from 0 to one less than the page count, e.g. 5 pages gives
                // 0 to 4.
                int numberOfPagesDetected = _documentManager.PageCount;
                saveRepositoryItemProgressBar.Step = 1;
                saveRepositoryItemProgressBar.Minimum = 0;
                saveRepositoryItemProgressBar.Maximum = numberOfPagesDetected - 1;

                // Both flags are raised before SaveAll starts, because the DocumentSaved handler
                // reads m_bSaveAndExit to close the form once the save completes or fails.
                m_bSaveAndExit = true;
                m_bSavingInProgress = true;
                // An unsavable type takes precedence over the stored OutputFileType; compression
                // and multi-page come from the settings, and the token lets the cancel path stop
                // the save.
                this._commandsManager.SaveAll(unsavableOutputType ?? this._applicationSettings.OutputFileType,
                    this._applicationSettings.OutputFileCompression,
                    this._applicationSettings.IsMultiPage,
                    m_OcrEngine, m_oCancellationTokenSource.Token);
            }
            return result;
        }

       
       
       
        /// <summary>
        /// Ends a save. On completion it keeps the final status and marks the document saved. On
        /// error or user cancel it resets the UI and shows the status text. A report that is
        /// neither completed, failed nor cancelled changes nothing here.
        /// </summary>
        private void DocumentManager_DocumentSaved(object sender, ProgressReport e)
        {
            // On completion the status text is kept and the document counts as saved.
            if (e.Completed)
            {
                // The final status text stays in the status bar, whereas the error path clears it.
                barStaticItem_Statusbar_StatusMessage.Caption = e.Status;

                barEditItem_SaveProgress.Visibility = BarItemVisibility.Never;
                barButtonItem_SavingCancel.Visibility = BarItemVisibility.Never;

                m_bSavingInProgress = false;
                m_bDocumentSaved = true;

                // A save started by MainForm_SaveDocument raises this flag, so a completed save
                // closes the form unless the flag has been cleared since.
                if (m_bSaveAndExit == true)
                {
                    this.Close();
                }
            }
            else if (e.Error || e.UserCanceled)
            {
                // A cancelled save keeps the form open with its pages unsaved: the next close asks
                // again, and a new token lets the next save run.
                if (e.UserCanceled)
                {
                    m_bSaveAndExit = false;
                    m_bAskedSaveOnce = false;
                    // A cancelled token source stays cancelled, so it is disposed and replaced;
                    // otherwise the next SaveAll would receive a token that is already cancelled.
                    m_oCancellationTokenSource.Dispose();
                    m_oCancellationTokenSource = new CancellationTokenSource();
                }
                barEditItem_SaveProgress.Visibility = BarItemVisibility.Never;
                barButtonItem_SavingCancel.Visibility = BarItemVisibility.Never;

                // The commands manager is told the save has ended before the ribbon, quick access
                // toolbar, menu and status bar refresh their states from it.
                this._commandsManager.SaveCompletedOrCancelled();

                // Update UI
                this.UpdateFileGroupItemsState();
                this.UpdateQATItemsState();
                this.UpdateApplicationMenuItemsState();
                this.UpdateStatusBarControls();
                this.UpdateStatusForPageNavigation();

                // The status caption is cleared and the document is marked unsaved, then the
                // failure or cancel text from e.Status is shown in a message box.
                barStaticItem_Statusbar_StatusMessage.Caption = "";
                m_bSavingInProgress = false;
                m_bDocumentSaved = false;

                MsgBox.ShowInfo(this, e.Status);

                // Worked cases: after an error m_bSaveAndExit is still true, so the form closes
                // once the message is dismissed; after a cancel it was cleared above, so the form
                // stays open.
                if (m_bSaveAndExit == true)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Shows each progress report's status text and puts its CurrentPage into the save progress
        /// bar.
        /// </summary>
        private void DocumentManager_ReportProgress(object sender, ProgressReport e)
        {
            barStaticItem_Statusbar_StatusMessage.Caption = e.Status;

            this.barEditItem_SaveProgress.EditValue = e.CurrentPage;
        }

        /// <summary>
        /// Validates the name chosen in the SDK save dialog before the dialog closes. Setting
        /// e.Cancel keeps the dialog open so the user can choose again. It rejects paths longer
        /// than 255 characters and asks before overwriting existing output; for single-page types
        /// it checks every numbered page file.
        /// </summary>
        private void MainForm_SaveDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FileDialog dlg = sender as FileDialog;
            try
            {
                int numberOfPagesDetected = _documentManager.PageCount;
                string fullFileName = dlg.FileName;
                string directoryName = Path.GetDirectoryName(fullFileName);
                string fileName = Path.GetFileNameWithoutExtension(fullFileName);
                string fileExt = Path.GetExtension(fullFileName);

                bool bOverWrite = false;
                string testName;
                string testNameEx;
                int nExist = 0;
                string strTestNameEx = string.Empty;

                // The length check and the existence tests use the directory as returned by
                // ToLongPathName.
                directoryName = Galtarix.Eclipse.Toolkit.Utils.ToLongPathName(directoryName);

                String sep = Path.DirectorySeparatorChar.ToString();

                // These extensions produce one multi-page file, so only the exact name is checked.
                if (String.Compare(".pdf", fileExt, StringComparison.OrdinalIgnoreCase) == 0 ||
                    String.Compare(".tif", fileExt, StringComparison.OrdinalIgnoreCase) == 0 ||
                    String.Compare(".docx", fileExt, StringComparison.OrdinalIgnoreCase) == 0 ||
                    String.Compare(".pptx", fileExt, StringComparison.OrdinalIgnoreCase) == 0 ||
                    String.Compare(".xlsx", fileExt, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // A directory that already ends in a separator, such as a drive root, is not
                    // given a second one.
                    if (directoryName.EndsWith(sep))
                    {
                        strTestNameEx = string.Format("{0}{1}{2}", directoryName, fileName, fileExt);
                    }
                    else
                    {
                        strTestNameEx = string.Format("{0}{1}{2}{3}", directoryName, sep, fileName, fileExt);
                    }

                    // Worked case: a 250-character folder plus "\", "scan" and ".pdf" gives 259
                    // characters, which is over 255, so the name is refused.
                    if (strTestNameEx.Length > 255)
                    {
                        String strTitle = VrsStrings.GetInstance().FilePathTooLongTitle;
                        String strInfo = VrsStrings.GetInstance().FilePathTooLong;
                        // The message box is shown and the dialog is then kept open through
                        // e.Cancel.
                        DorvolinDevXMessageBox box = new DorvolinDevXMessageBox(strInfo, strTitle, new DialogResult[] { DialogResult.OK }, MsgBoxIconType.MsgBoxIconType_Info);

                        box.Show(this);

                        e.Cancel = true;
                        return;
                    }

                    testName = string.Format("{0}{1}", fileName, fileExt);
                    testNameEx = Path.Combine(directoryName, testName);

                    // An existing file leads to a Yes/No question; No leaves bOverWrite false, and
                    // the dialog is kept open at the end.
                    if (File.Exists(testNameEx))
                    {
                        String strInfo = string.Format(VrsStrings.GetInstance().ProcessExistedFile, testNameEx);
                        if (System.Windows.Forms.DialogResult.Yes == MsgBox.ShowMessage(this,
                            strInfo, MessageBoxIcon.Question, System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1))
                        {
                            bOverWrite = true;
                        }
                    }
                    else
                    {
                        bOverWrite = true;
                    }
                }
                else
                {
                    // Single-page types are written as one file per page, numbered with at least
                    // four digits, e.g. "scan0001.jpg". The length check uses the highest page
                    // number, e.g. "scan0012.jpg" for 12 pages, because that number is never
                    // shorter than any other.
                    string strTop = string.Empty;
                    testName = string.Format("{0}{1}{2}", fileName, numberOfPagesDetected.ToString("D4"), fileExt);
                    if (directoryName.EndsWith(sep))
                    {
                        strTestNameEx = string.Format("{0}{1}", directoryName, testName);
                    }
                    else
                    {
                        strTestNameEx = string.Format("{0}{1}{2}", directoryName, sep, testName);
                    }

                    if (strTestNameEx.Length > 255)
                    {
                        String strTitle = VrsStrings.GetInstance().FilePathTooLongTitle;
                        String strInfo = VrsStrings.GetInstance().FilePathTooLong;
                        DorvolinDevXMessageBox box = new DorvolinDevXMessageBox(strInfo, strTitle, new DialogResult[] { DialogResult.OK }, MsgBoxIconType.MsgBoxIconType_Info);

                        box.Show(this);

                        e.Cancel = true;
                        return;
                    }

                    // Counts the page files 1 through N that already exist and remembers the first
                    // one, so a single question covers them all. With zero pages the loop does not
                    // run and saving is allowed.
                    for (int i = 1; i <= numberOfPagesDetected; i++)
                    {
                        testName = string.Format("{0}{1}{2}", fileName, i.ToString("D4"), fileExt);
                        testNameEx = Path.Combine(directoryName, testName);
                        if (File.Exists(testNameEx))
                        {
                            nExist++;
                            if (string.IsNullOrEmpty(strTop))
                                strTop = testNameEx;
                        }
                    }

                    if (nExist > 0)
                    {
                        String strInfo = string.Format(VrsStrings.GetInstance().ProcessExistedFile, strTop);
                        if (System.Windows.Forms.DialogResult.Yes == MsgBox.ShowMessage(this,
                            strInfo, MessageBoxIcon.Question, System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1))
                        {
                            bOverWrite = true;
                        }
                    }
                    else
                    {
                        bOverWrite = true;
                    }
                }

                // Any No answer leaves bOverWrite false, which keeps the dialog open.
                if (!bOverWrite)
                {
                    e.Cancel = true;
                }
            }
            catch (NotSupportedException)
            {
                // A NotSupportedException raised while examining the path gets the same too-long
                // message and also keeps the dialog open.
                String strTitle = VrsStrings.GetInstance().FilePathTooLongTitle;
                String strInfo = VrsStrings.GetInstance().FilePathTooLong;
                DorvolinDevXMessageBox box = new DorvolinDevXMessageBox(strInfo, strTitle, new DialogResult[] { DialogResult.OK }, MsgBoxIconType.MsgBoxIconType_Info);

                box.Show(this);

                e.Cancel = true;
            }
        }

       /// <summary>
       /// Stores the current compression and multi-page settings under the checked item's type in
       /// FileTypes. Only the first entry with that type is updated; if there is none, a new entry
       /// is appended, so each type gains at most one entry here.
       /// </summary>
       private void UpdateFileTypes(GalleryItem checkedItem)
        {
            bool bIsCreatedFileType = false;
            Galtarix.Eclipse.Toolkit.Storage.OutputType outputType = UtilityHelper.GetOutputType(checkedItem.Tag.ToString());
            for (int i = 0; i < _applicationSettings.FileTypes.Count; ++i)
            {
                if (_applicationSettings.FileTypes[i].FileType == outputType)
                {
                    _applicationSettings.FileTypes[i].CompressionFormat = _applicationSettings.OutputFileCompression;
                    _applicationSettings.FileTypes[i].IsMultiPage = _applicationSettings.IsMultiPage;
                    bIsCreatedFileType = true;
                    break;
                }
            }

            if (!bIsCreatedFileType)
            {
                FileTypeInformation fileType = new FileTypeInformation();
                fileType.FileType = outputType;
                fileType.CompressionFormat = _applicationSettings.OutputFileCompression;
                fileType.IsMultiPage = _applicationSettings.IsMultiPage;
                _applicationSettings.FileTypes.Add(fileType);
            }

         
        }


        /// <summary>
        /// Opens the OCR engine's configuration for the checked type only when its Tag is set, the
        /// type has an entry in FileTypes and an OCR engine exists. Four types map to an OcrType:
        /// PDFImageOnTextS, PDFA, which keeps OcrType_undefined but still opens the configuration,
        /// DOCX and PostScript. Any other type opens nothing.
        /// </summary>
        private void ShowFileOptionsEngine(GalleryItem checkedItem)
        {
            
            bool bIsCreatedFileType = false;
            if (checkedItem.Tag != null)
            {
                Galtarix.Eclipse.Toolkit.Storage.OutputType outputType = UtilityHelper.GetOutputType(checkedItem.Tag.ToString());
                foreach (FileTypeInformation fileType in _applicationSettings.FileTypes)
                {
                    if (fileType.FileType == outputType)
                    {
                        bIsCreatedFileType = true;
                        break;
                    }
                }

                if (bIsCreatedFileType && m_OcrEngine != null)
                {
                    bool bHasOcrOptions = false;
                    Galtarix.Vrs.Ocr.OcrType galtarixVrsOCRType = Galtarix.Vrs.Ocr.OcrType.OcrType_undefined;
                    if (outputType == Galtarix.Eclipse.Toolkit.Storage.OutputType.OutputType_PDFImageOnTextS)
                    {
                        galtarixVrsOCRType = Galtarix.Vrs.Ocr.OcrType.OcrType_ABBYY_BaseCR;
                        bHasOcrOptions = true;
                    }
                    else if (outputType == Galtarix.Eclipse.Toolkit.Storage.OutputType.OutputType_PDFA)
                    {
                        galtarixVrsOCRType = Galtarix.Vrs.Ocr.OcrType.OcrType_undefined;
                        bHasOcrOptions = true;
                    }
                    else if (outputType == Galtarix.Eclipse.Toolkit.Storage.OutputType.OutputType_DOCX)
                    {
                        galtarixVrsOCRType = OcrType.OcrType_ABBYY_FullCR;
                        bHasOcrOptions = true;
                    }

                    else if (outputType == Galtarix.Eclipse.Toolkit.Storage.OutputType.OutputType_PostScript)
                    {
                        galtarixVrsOCRType = OcrType.OcrType_Tesseract_CR;
                        bHasOcrOptions = true;
                    }


                    if (bHasOcrOptions)
                    {
                        m_OcrEngine.ConfigureEngine(this, galtarixVrsOCRType);
                        
                    }
                    
                   
                }
            }
            
        }

        /// <summary>
        /// A change of the status bar's view mode refreshes the status bar controls.
        /// </summary>
        private void galtarixRibbonStatusBar1_ViewModeChanged(object sender, ViewModeChangedEventArgs e)
        {
            UpdateStatusBarControls();
        }

        /// <summary>
        /// Every zoom change in the viewer refreshes the status bar controls.
        /// </summary>
        private void ImageViewer_ZoomChanged(object sender, EventArgs e)
        {
            UpdateStatusBarControls();
        }

        /// <summary>
        /// After zooming with the mouse on the status bar, focus goes back to the current viewer.
        /// </summary>
        private void galtarixRibbonStatusBar1_EndZoomingByMouse(object sender, EventArgs e)
        {
            SetFocusOnCurrentViewer();
        }
    }
}
