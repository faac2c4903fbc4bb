using System;

namespace Galtarix.VRS.Administration.Console.Registration
{
  /// <summary>
  /// Represents the method that will handle the CloseDialog event of the LicensingMainDlg class.
  /// </summary>
  public delegate void CloseDialog();

  /// <summary>
  /// Represents the method that will handle the UpdateLicenseState event of the LicensingMainDlg class.
  /// </summary>
  /// <param name="updateState">Determines whether the new state (LicenseValidationState) is written back to the registry</param>
  /// <param name="showDialogs">Determines whether to display the Licensing user interface</param>
  public delegate void UpdateLicenseState(bool updateState, bool showDialogs);
}
