using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MelveTor.Controls;
using Xunit;

namespace Tests
{
    public class CDataGridViewTests
    {
        class HoverGrid : CDataGridView
        {
            public List<int> Painted = new List<int>();
            protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e) { Painted.Add(e.RowIndex); base.OnRowPostPaint(e); }
            public void EnterRow(int row) { OnCellMouseEnter(new DataGridViewCellEventArgs(0, row)); }
            public void MoveOver(int row) { OnCellMouseMove(new DataGridViewCellMouseEventArgs(0, row, 1, 1, new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0))); }
            public void LeaveRow(int row) { OnCellMouseLeave(new DataGridViewCellEventArgs(0, row)); }
        }

        static T Show<T>(T grid, int rows, bool sysMenu = false) where T : CDataGridView
        {
            grid.ShowSysMenu = sysMenu;
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            if (rows > 0)
            {
                grid.Columns.Add("a", "A");
                grid.Columns.Add("b", "B");
                for (int i = 0; i < rows; i++) grid.Rows.Add("x" + i, "y" + i);
            }
            Form form = new Form { Size = new Size(400, 300) };
            form.Controls.Add(grid);
            form.Show();
            Application.DoEvents();
            return grid;
        }

        static void Close(Control grid)
        {
            grid.FindForm().Dispose();
        }

        static Dictionary<string, ToolStripItem> Menu(CDataGridView grid)
        {
            Button corner = grid.Controls.OfType<Button>().Single();
            Assert.Equal(new Point(0, 0), corner.Location);
            return corner.ContextMenuStrip.Items.Cast<ToolStripItem>().ToDictionary(i => i.Name);
        }

        [Fact]
        public void CreationSetsHeaderAndRowStyles()
        {
            CDataGridView grid = Show(new CDataGridView(), 2);

            Assert.False(grid.EnableHeadersVisualStyles);
            Assert.Equal(26, grid.ColumnHeadersHeight);
            Assert.Equal(DataGridViewContentAlignment.MiddleCenter, grid.ColumnHeadersDefaultCellStyle.Alignment);
            Assert.Equal(Color.Wheat, grid.DefaultCellStyle.SelectionBackColor);
            Assert.Equal(Color.FromArgb(216, 229, 248), grid.AlternatingRowsDefaultCellStyle.BackColor);
            Assert.True(grid.AllowUserToOrderColumns);
            Assert.True(RedInRowHeaders(grid));
            grid.ShowIndex = true;
            Assert.False(RedInRowHeaders(grid));
            Close(grid);
        }

        static bool RedInRowHeaders(CDataGridView grid)
        {
            using (Bitmap bmp = new Bitmap(grid.Width, grid.Height))
            {
                grid.DrawToBitmap(bmp, new Rectangle(0, 0, grid.Width, grid.Height));
                for (int x = 0; x < grid.RowHeadersWidth; x++)
                    for (int y = grid.ColumnHeadersHeight; y < grid.ColumnHeadersHeight + 2 * grid.Rows[0].Height; y++)
                        if (bmp.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) return true;
            }
            return false;
        }

        [Fact]
        public void HoveredRowTurnsYellowGreenAndGetsItsColourBack()
        {
            HoverGrid grid = Show(new HoverGrid(), 3);
            grid.Rows[1].DefaultCellStyle.BackColor = Color.Pink;

            grid.EnterRow(1);
            Application.DoEvents();
            grid.Painted.Clear();
            grid.MoveOver(1);
            Application.DoEvents();
            Assert.Equal(Color.YellowGreen, grid.Rows[1].DefaultCellStyle.BackColor);
            Assert.Contains(1, grid.Painted);
            grid.Painted.Clear();
            grid.LeaveRow(1);
            Application.DoEvents();
            Assert.Equal(Color.Pink, grid.Rows[1].DefaultCellStyle.BackColor);
            Assert.Contains(1, grid.Painted);

            Close(grid);
        }

        [Fact]
        public void CornerMenuSelectsAllAndTogglesFreezing()
        {
            CDataGridView grid = Show(new CDataGridView(), 3, true);
            Dictionary<string, ToolStripItem> menu = Menu(grid);
            Assert.Equal(new[] { "SelectAll", "ExportToExcel", "FrozenColumn", "FrozenRow" }, menu.Keys);

            menu["SelectAll"].PerformClick();
            Assert.Equal(6, grid.SelectedCells.Count);

            grid.Columns[0].Visible = false;
            menu["FrozenColumn"].PerformClick();
            Assert.True(grid.Columns[1].Frozen);
            menu["FrozenColumn"].PerformClick();
            Assert.False(grid.Columns[1].Frozen);

            menu["FrozenRow"].PerformClick();
            Assert.True(grid.Rows[0].Frozen);
            menu["FrozenRow"].PerformClick();
            Assert.False(grid.Rows[0].Frozen);
            Close(grid);
        }

        [Fact]
        public void NoCornerButtonWithoutSysMenuAndFreezingAnEmptyGridDoesNothing()
        {
            CDataGridView plain = Show(new CDataGridView(), 1);
            Assert.Empty(plain.Controls.OfType<Button>());
            Close(plain);

            CDataGridView empty = Show(new CDataGridView(), 0, true);
            Dictionary<string, ToolStripItem> menu = Menu(empty);
            menu["FrozenColumn"].PerformClick();
            menu["FrozenRow"].PerformClick();
            Assert.Equal("冻结首列", menu["FrozenColumn"].Text);
            Assert.Equal("冻结首行", menu["FrozenRow"].Text);
            Close(empty);
        }
    }
}
