/*
 * Starts the add-in as a Windows Forms application that shows MainDialog.
 */
using System;
using System.Windows.Forms;

namespace CS_Classification_Interoperability
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainDialog());
        }
    }
}
