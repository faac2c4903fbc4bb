/*
 * Performs one installer step, chosen by the first command-line argument: it can stop a service
 * found by its executable, start or stop a named service, print a service's fields, run a command
 * with a timeout, or set an XML attribute. Main wraps Run so that any exception is printed and
 * becomes exit code 1. Run tests the operations in order, and each one also requires enough
 * arguments. Input that matches none of them prints the usage text and returns 2.
 */
using System;
using System.IO;
using System.ServiceProcess;
using System.Xml;
using Galtarix.ServiceUtil;

namespace VRSInstallUtil
{
    /// <summary>
    /// Runs one operation for an installer, named by the first argument; prints its result and
    /// returns 0 on success, 1 on failure, 2 for an unknown operation (the child's code for run).
    /// </summary>
    static class Program
    {
        const string Usage =
            "Usage: VRSInstallUtil <operation> <arguments>\n" +
            "  stopsvcbyexe <executable> [-short]   stop the service that runs the executable\n" +
            "  startsvc <service>                   start a service\n" +
            "  stopsvc <service>                    stop a service\n" +
            "  svcinfo <service>                    show a service's information\n" +
            "  run <executable> <folder> <arguments> [<timeout ms>]\n" +
            "                                       run a command and wait for it\n" +
            "  xmlset <file> <root/element/...> <attribute> <value>\n" +
            "                                       set an attribute, creating the missing elements";

        static int Main(string[] args)
        {
            try
            {
                return Run(args);
            }
            catch (Exception e)
            {
                // An unknown service, an unreadable file, ...: reported, not thrown at the installer.
                Console.WriteLine(e.Message);
                // Exceptions thrown in Run end here, such as a non-numeric timeout or an XML file
                // that cannot be loaded.
                return 1;
            }
        }

        static int Run(string[] args)
        {
            string verb = args.Length > 0 ? args[0] : string.Empty;
            ServiceUtil services = new ServiceUtil();
            // A zero from Compare is taken as a match. With too few arguments the check fails and
            // control falls through to the usage text.
            if (verb.Compare("stopsvcbyexe") == 0 && args.Length >= 2)
            {
                string name = string.Empty;
                bool alreadyStopped = false;
                // -short counts only when it is the third argument; name and alreadyStopped are
                // filled in by the call.
                bool found = services.FindAndStopServiceByExecutable(args[1], ref name, ref alreadyStopped, args.Length > 2 && args[2].Compare("-short") == 0);
                Console.WriteLine(!found ? "No service runs " + args[1] : alreadyStopped ? name + " was already stopped" : name + " stopped");
                return found ? 0 : 1;
            }
            if ((verb.Compare("startsvc") == 0 || verb.Compare("stopsvc") == 0) && args.Length >= 2)
            {
                bool starting = verb.Compare("startsvc") == 0;
                bool already = false;
                bool done = starting ? services.StartService(args[1], ref already) : services.StopService(args[1], ref already);
                // Prints, for example, "Spooler started" or "Spooler already running", or "Spooler
                // not started" when done and already are both false.
                Console.WriteLine("{0} {1}{2}", args[1], done ? "" : "not ", already ? (starting ? "already running" : "already stopped") : (starting ? "started" : "stopped"));
                return done ? 0 : 1;
            }
            if (verb.Compare("svcinfo") == 0 && args.Length >= 2)
            {
                using (ServiceController service = new ServiceController(args[1]))
                {
                    DorvolinWin32Service info = services.GetServiceInfo(service);
                    // Lists every public field of the returned info as name=value, one per line.
                    foreach (System.Reflection.FieldInfo field in typeof(DorvolinWin32Service).GetFields())
                        Console.WriteLine("{0}={1}", field.Name, field.GetValue(info));
                }
                return 0;
            }
            if (verb.Compare("run") == 0 && args.Length >= 4)
            {
                // The timeout defaults to 30000 ms. A non-numeric fifth argument throws in
                // int.Parse, and Main then returns 1.
                int timeout = args.Length > 4 ? int.Parse(args[4]) : 30000;
                string error = null;
                bool exited = false;
                using (CommandLauncher launcher = new CommandLauncher(args[1], args[2], args[3], System.Diagnostics.ProcessWindowStyle.Hidden, timeout))
                {
                    int code = launcher.LaunchCommand(ref error, ref exited);
                    Console.WriteLine(error != null ? "Cannot run " + args[1] + ": " + error : exited ? "Exit code " + code : "Timed out");
                    // A launch error or a timeout gives 1; otherwise the child's own exit code is
                    // passed through unchanged.
                    return error != null || !exited ? 1 : code;
                }
            }
            if (verb.Compare("xmlset") == 0 && args.Length >= 5)
            {
                XmlDocument document = new XmlDocument();
                document.Load(args[1]);
                string[] path = args[2].Split('/');
                // Only the root lookup passes false and is checked for null; later segments pass
                // true, which the usage text describes as creating missing elements. For
                // "config/service/log", config must be the root element, and then service and log
                // are found or added.
                XmlNode node = XmlUtil.FindChildElementNode(document, path[0], false);
                if (node == null)
                {
                    Console.WriteLine("The root element of {0} is not {1}", args[1], path[0]);
                    return 1;
                }
                for (int i = 1; i < path.Length; i++)
                    node = XmlUtil.FindChildElementNode(node, path[i], true);
                XmlUtil.FindChildAttributeNode(node, args[3], true).Value = args[4];
                // The document is saved to the full path of the file argument.
                XmlUtil.SaveXmlDocumentToFile(document, Path.GetFullPath(args[1]));
                Console.WriteLine("{0}: {1}/@{2} = {3}", args[1], args[2], args[3], args[4]);
                return 0;
            }
            // Reached for an unknown operation or for a known one given too few arguments.
            Console.WriteLine(Usage);
            return 2;
        }
    }
}
