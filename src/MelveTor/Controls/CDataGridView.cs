/*
 * Styles a DataGridView for read-mostly tables, paints a 1-based row number in each row header,
 * and tints the row under the mouse. It can also put a button in the top-left header corner whose
 * menu selects all cells, exports the grid to a delimited text file, or toggles freezing of the
 * first column or row. Styling and the corner button are built once in OnCreateControl, so
 * ShowSysMenu must be set before the control's handle is created. Hover tinting depends on the
 * enter, move and leave overrides sharing one stored colour field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MelveTor.Controls
{
    public class CDataGridView : DataGridView
    {

        /// <summary>
        /// Double buffering keeps the frequent per-row repaints from hover tinting and row
        /// numbering from flickering.
        /// </summary>
        public CDataGridView()
        {
            SetStyle(
                ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }


        /// <summary>
        /// Read only inside OnCreateControl, so changing it after the control is created neither
        /// adds nor removes the corner button.
        /// </summary>
        private bool m_ShowSysMenu;
        [Description("是否显示左上角菜单")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public bool ShowSysMenu
        {
            get { return m_ShowSysMenu; }
            set { m_ShowSysMenu = value; }
        }


        /// <summary>
        /// When false, which is the default, OnRowPostPaint draws row numbers. When true, they are
        /// not drawn.
        /// </summary>
        bool _ShowIndex;
        [EditorBrowsable(EditorBrowsableState.Always)]
        [System.ComponentModel.Description("不绘制索引？")]
        [Browsable(true)]
        public bool ShowIndex
        {
            get { return _ShowIndex; }
            set { _ShowIndex = value; }
        }


        /// <summary>
        /// Applies the fixed look before calling the base method. Visual header styles are turned
        /// off first so that the header colours set below take effect.
        /// </summary>
        protected override void OnCreateControl()
        {
            this.EnableHeadersVisualStyles = false;
            ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Raised;
            // This height also sets the height of the corner button below, so the two stay aligned
            // while header resizing is disabled.
            ColumnHeadersHeight = 26;
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.WindowText;
            ColumnHeadersDefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            ColumnHeadersDefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            this.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.RowHeadersDefaultCellStyle.BackColor = SystemColors.Window;
            this.RowHeadersDefaultCellStyle.ForeColor = SystemColors.WindowText;
            this.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            DefaultCellStyle.SelectionBackColor = Color.Wheat;
            DefaultCellStyle.SelectionForeColor = Color.DarkSlateBlue;

            this.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.GridColor = SystemColors.GradientActiveCaption;
            this.BackgroundColor = SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;

            AllowUserToOrderColumns = true;
            AutoGenerateColumns = true;
            // A row's own DefaultCellStyle takes precedence over AlternatingRowsDefaultCellStyle,
            // so the hover colour still shows on alternating rows.
            this.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(216, 229, 248);
            if (ShowSysMenu)
            {
                // The button is sized to the corner cell (RowHeadersWidth by ColumnHeadersHeight).
                // It keeps the default location of 0,0, so it covers that cell.
                Button btn = new Button() { Size = new Size(RowHeadersWidth, ColumnHeadersHeight), ContextMenuStrip = new ContextMenuStrip() };
                btn.ContextMenuStrip.Items.AddRange(new ToolStripItem[] {
                    CreateItem("SelectAll", "全选", OnSelectAll),
                    CreateItem("ExportToExcel", "导出到Excel", OnExportToExcel),
                    CreateItem("FrozenColumn", "冻结首列", OnFrozenColumn),
                    CreateItem("FrozenRow", "冻结首行", OnFrozenRow) });
                // A left click opens the menu through OnDropDown. A right click opens the same
                // ContextMenuStrip through normal WinForms handling.
                btn.Click += OnDropDown;
                Controls.Add(btn);
            }
            base.OnCreateControl();
        }


        private void OnSelectAll(object sender, EventArgs e)
        {
            SelectAll();
        }


        /// <summary>
        /// With no rows the save dialog is never shown.
        /// </summary>
        private void OnExportToExcel(object sender, EventArgs e)
        {
            if (this.Rows.Count > 0)
                DataGridViewToExcel(this);
        }

        /// <summary>
        /// Toggles Frozen on the first visible column only, then stops. The clicked menu item's
        /// text is switched to a label for the new state, so the sender must be the
        /// ToolStripMenuItem built by CreateItem.
        /// </summary>
        private void OnFrozenColumn(object sender, EventArgs e)
        {
            if (Columns.Count < 1)
            {
                return;
            }
            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[i].Visible)
                {
                    if (Columns[i].Frozen)
                    {
                        Columns[i].Frozen = false;
                        ((ToolStripMenuItem) sender).Text = Ao.pV.znn( 0);
                    }
                    else
                    {
                        Columns[i].Frozen = true;
                        ((ToolStripMenuItem) sender).Text = Ao.pV.znn( 12);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Toggles Frozen on row 0 and relabels the menu item the same way as the column toggle. An
        /// empty grid leaves both unchanged.
        /// </summary>
        private void OnFrozenRow(object sender, EventArgs e)
        {
            if (Rows.Count < 1)
            {
                return;
            }
            if (Rows[0].Frozen)
            {
                Rows[0].Frozen = false;
                ((ToolStripMenuItem)sender).Text = Ao.pV.znn(24);
            }
            else
            {
                Rows[0].Frozen = true;
                ((ToolStripMenuItem)sender).Text = Ao.pV.znn(36);
            }
        }

        /// <summary>
        /// Every corner-menu entry is built here with a fixed colour and size, and its click
        /// handler is wired before the item is returned.
        /// </summary>
        private ToolStripMenuItem CreateItem(string name, string text, EventHandler eventHandler)
        {
            ToolStripMenuItem item = new ToolStripMenuItem()
            {
                ForeColor = Color.Black,
                Name = name,
                Size = new Size(152, 24),
                Text = text
            };
            item.Click += eventHandler;
            return item;
        }

        /// <summary>
        /// Control.MousePosition is in screen coordinates, which is what ContextMenuStrip.Show(int,
        /// int) expects, so the menu opens at the cursor.
        /// </summary>
        private void OnDropDown(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            btn.ContextMenuStrip.Show(Control.MousePosition.X, Control.MousePosition.Y);
        }

        #region MouseMove // 鼠标移动背景控制  
        /// <summary>
        /// One field is shared by all rows. It holds the colour of the row last entered and is
        /// restored when the mouse leaves that row's cell.
        /// </summary>
        Color defaultcolor;

        /// <summary>
        /// Runs on every mouse move, not just once. Over column headers e.RowIndex is -1, so
        /// Rows[-1] throws, and the empty catch makes that a no-op.
        /// </summary>
        protected override void OnCellMouseMove(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseMove(e);
            try
            {
                this.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.YellowGreen;
                InvalidateRow(e.RowIndex);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Enter fires before any move in the cell. When moving between cells, the old cell's leave
        /// has already restored its colour, so this captures the untinted colour before
        /// OnCellMouseMove paints YellowGreen.
        /// </summary>
        protected override void OnCellMouseEnter(DataGridViewCellEventArgs e)
        {
            base.OnCellMouseEnter(e);
            try
            {
                defaultcolor = this.Rows[e.RowIndex].DefaultCellStyle.BackColor;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Puts back the colour captured on enter and repaints the row. A header index of -1 is
        /// again swallowed by the catch.
        /// </summary>
        protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
        {
            base.OnCellMouseLeave(e);
            try
            {
                this.Rows[e.RowIndex].DefaultCellStyle.BackColor = defaultcolor;
                InvalidateRow(e.RowIndex);
            }
            catch (Exception)
            {
            }
        }

        #endregion
        /// <summary>
        /// Draws e.RowIndex + 1 in red, so index 0 shows "1". The header width is reduced by 4 so
        /// the centred text stays off the header border.
        /// </summary>
        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            if (!ShowIndex)
            {
                try
                {
                    Rectangle rectangle =new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y,
                    this.RowHeadersWidth - 4, e.RowBounds.Height);
                    TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), this.RowHeadersDefaultCellStyle.Font, rectangle,
                        Color.Red, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Writes one header line of HeaderText values, then one line per grid row, with fields
        /// joined by a fixed separator string. Every column is written, hidden ones included. Null
        /// cells become empty fields and other values are trimmed.
        /// </summary>
        public static void DataGridViewToExcel(CDataGridView dgv)    //数据导出到excel
        {
            SaveFileDialog fileSave = new SaveFileDialog();
            fileSave.Filter = Ao.pV.znn( 48);
            fileSave.CheckFileExists = false;
            fileSave.CheckPathExists = false;
            fileSave.FilterIndex = 0;
            fileSave.RestoreDirectory = true;
            fileSave.CreatePrompt = false;
            fileSave.Title = Ao.pV.znn( 102);
            // The default file name is the current tick count, such as a 18-digit number, so
            // repeated exports suggest different names.
            fileSave.FileName = DateTime.Now.Ticks.ToString().Trim();
            if (fileSave.ShowDialog() == DialogResult.OK)
            {
                Stream myStream;

                myStream = fileSave.OpenFile();



                // Encoding.Default is the system's active code page on .NET Framework, not UTF-8.
                StreamWriter sw = new StreamWriter(myStream, Encoding.Default);
                string str = "";




                try
                {

                    for (int j = 0; j < dgv.ColumnCount; j++)
                    {

                        // The separator goes before every field except the first, so three columns
                        // give A, sep, B, sep, C.
                        if (j > 0)
                        {
                            str += Ao.pV.znn( 126);

                        }
                        str += dgv.Columns[j].HeaderText;

                    }

                    sw.WriteLine(str);

                    // Rows.Count includes the new-row placeholder when AllowUserToAddRows is on.
                    // Its cells are null, so it writes a line made only of separators.
                    for (int i = 0; i < dgv.Rows.Count; i++)
                    {

                        string tempStr = "";


                        for (int j = 0; j < dgv.Columns.Count; j++)
                        {



                            if (j > 0)

                                tempStr += Ao.pV.znn( 126);

                            if (dgv.Rows[i].Cells[j].Value == null) tempStr += "";

                            else tempStr += dgv.Rows[i].Cells[j].Value.ToString().Trim();



                        }

                        sw.WriteLine(tempStr);

                    }

                    sw.Close();


                    myStream.Close();

                }

                catch (Exception ex)
                {
                    // Errors are shown in a message box instead of propagating, and the finally
                    // block closes the writer and stream either way.
                    MessageBox.Show(ex.ToString());
                }

                finally
                {

                    sw.Close();

                    myStream.Close();

                }

            }


        }
    }
}
