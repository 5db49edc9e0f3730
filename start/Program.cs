using CALDAZA.PythonIron;
using CALDAZA.Scripting.Forms;
using CALDAZA.VCF35.Camera.Server;
using System;
using System.Windows.Forms;

namespace CALDAZA.Python
{
    static class Program
    {
        /// <summary>
        /// Opens the script editor on a Python engine whose scripts reach the camera manager as
        /// the variable "camera".
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Drivers from the CamDll folder of the working folder, config file CamIndex.txt
            var camera = new CamMgrServer();
            var engine = new PyEngine("CALDAZA");
            engine.SetVariable("camera", camera);

            Application.Run(new PythonEditor(engine, true));
        }
    }
}
