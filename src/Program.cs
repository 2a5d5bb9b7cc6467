using System;
using System.Windows.Forms;

namespace GeocodeUserModify
{
    static class Program
    {
        // args: the input file name and the output file name
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new ModifyInput(args));
        }
    }
}
