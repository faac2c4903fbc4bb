// Stand-in for the Eclipse scanning toolkit that hosts VRS: the settings objects the engine
// hands to the product, and the engine's own actions, which it reports on its standard output.
using System;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>The VRS engine's settings.</summary>
    public class CondorSettings
    {
    }

    /// <summary>The engine's exception (trap) settings.</summary>
    public class TrapSettings
    {
    }

    public static class ToolkitManager
    {
        private static readonly CondorSettings s_condorSettings = new CondorSettings();
        private static readonly TrapSettings s_trapSettings = new TrapSettings();

        public static CondorSettings CondorSettings { get { return s_condorSettings; } }

        public static TrapSettings TrapSettings { get { return s_trapSettings; } }

        /// <summary>The engine shows its preview window of the current page.</summary>
        public static void ShowPreview()
        {
            Console.WriteLine("{0:HH:mm:ss} VRS preview shown", DateTime.Now);
        }
    }
}
