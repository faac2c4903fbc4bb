using System;
using System.Threading;
using System.Windows.Forms;
using GaltarixVRS.Common.UI;

namespace Galtarix.VRS.UI.Tray
{
    /// <summary>
    /// Does the part of the VRS engine, which hosts the tray: shows it, runs its message loop and
    /// passes on the engine's calls, one a line on standard input:
    ///   alert|title|message               ShowAlert
    ///   tooltip|text|title[|icon]         UpdateVrsTrayTooltip (icon: None, Info, Warning, Error)
    ///   theme|skin name                   SetThemes
    ///   hide, show                        HideVrsTray, ShowVrsTray
    ///   exit (or the end of the input)    Dispose, and the program ends
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            VrsTrayManager tray = VrsTrayManager.Instance;
            tray.ShowVrsTray();
            SynchronizationContext ui = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
            Thread engine = new Thread(() => ReadEngineCalls(tray, ui)) { IsBackground = true };
            engine.Start();
            Application.Run();
        }

        static void ReadEngineCalls(VrsTrayManager tray, SynchronizationContext ui)
        {
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "exit")
            {
                string[] call = line.Split('|');
                try
                {
                    switch (call[0].Trim())
                    {
                        case "alert":
                            tray.ShowAlert(call[1], call.Length > 2 ? call[2] : "");
                            break;
                        case "tooltip":
                            tray.UpdateVrsTrayTooltip(call[1], call.Length > 2 ? call[2] : "",
                                call.Length > 3 ? (VrsTrayBalloonTipIconType)Enum.Parse(typeof(VrsTrayBalloonTipIconType), call[3], true) : VrsTrayBalloonTipIconType.Info);
                            break;
                        case "theme":
                            string skin = call[1];
                            ui.Send(state => tray.SetThemes(skin), null);
                            break;
                        case "hide":
                            ui.Send(state => tray.HideVrsTray(), null);
                            break;
                        case "show":
                            ui.Send(state => tray.ShowVrsTray(), null);
                            break;
                        default:
                            Console.Error.WriteLine("Unknown call: " + line);
                            break;
                    }
                }
                catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException)
                {
                    // A line with a missing field or an unknown icon name is reported like an unknown call.
                    Console.Error.WriteLine("Malformed call: " + line);
                }
            }
            ui.Send(state =>
            {
                tray.Dispose();
                Application.ExitThread();
            }, null);
        }
    }
}
