using System;
using System.Linq;
using System.Windows.Forms;
using KeywordMatching;
using KeywordModels;
using MelveTor.Controls;

namespace Example
{
    /// <summary>
    /// Lists the keywords given on the command line, each once whatever its letter case, in a CDataGridView.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            CDataGridView grid = new CDataGridView() { Dock = DockStyle.Fill, ShowSysMenu = true };
            grid.DataSource = args.Select(k => new SearchTerm { KeyWord = k }).Distinct(new PrimaryKeywordComparer()).ToList();
            Form form = new Form() { Text = "关键词", Width = 480, Height = 320 };
            form.Controls.Add(grid);
            Application.Run(form);
        }
    }
}
