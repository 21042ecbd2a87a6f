namespace BKSTNewServiceDemoApp
{
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// Signs in, then opens the karekod stock window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ServiceAuthorization.Token = ServiceAuthorization.GetToken();
            Application.Run(new karekodstok());
        }
    }
}
