/*
 * Extends RichTextBox with printing, per-character restyling and append helpers for building
 * formatted reports. Printing sends EM_FORMATRANGE to lay out one page of text at a time on the
 * printer's device context, then draws a header and footer around it with GDI+; FormatRangeDone
 * ends the job. Font, size, style and colour changes on a multi-character selection pass through
 * the shared hidden rtbTemp control one character at a time and are copied back. The report style
 * methods combine these four changes, and the append helpers add text, tabs, line breaks and page
 * breaks at the end.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace _9499.GUI
{
    public class RichTextBoxEx : RichTextBox
    {

        #region PInvoke declarations
        private const int WM_USER = 0x0400;

        private const int EM_FORMATRANGE = WM_USER + 57;
        private const int EM_GETCHARFORMAT = WM_USER + 58;
        private const int EM_SETCHARFORMAT = WM_USER + 68;
        
        private const string newTab = "\t"; //\u0009
        /// <summary>
        /// Appends a line break followed by a tab, so text added after AppendNewLine starts one tab
        /// stop in.
        /// </summary>
        private const string newLine = "\n\t"; //\u000A
        /// <summary>
        /// A form feed between two line breaks, so the page break sits on its own line.
        /// </summary>
        private const string newPageBreak = "\n\x0C\n"; //\u000A \u000C \u000A

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        private struct CHARFORMATSTRUCT
        {
            public int cbSize;
            public uint dwMask;
            public uint dwEffects;
            public int yHeight;
            public int yOffset;
            public int crTextColor;
            public byte bCharSet;
            public byte bPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szFaceName;
        }
        #endregion

        /// <summary>
        /// Scratch control shared by all style methods. Each call overwrites its RTF with the
        /// current selection, so it carries nothing from one call to the next.
        /// </summary>
        private RichTextBox rtbTemp = new RichTextBox();      						// temporary store for selections

        #region Header and Footer Text Printing

        private struct STRUCT_RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        private struct STRUCT_CHARRANGE
        {
            public int cpMin;
            public int cpMax;
        }

        private struct STRUCT_FORMATRANGE
        {
            public IntPtr hdc;
            public IntPtr hdcTarget;
            public STRUCT_RECT rc;      									// area inside the margins
            public STRUCT_RECT rcPage;  									// full page
            public STRUCT_CHARRANGE chrg;
        }

        /// <summary>
        /// Hundredths of an inch reserved below the top margin for the header; the text area starts
        /// this far down and the header rule is drawn at the same height.
        /// </summary>
        private const int offsetMarginBoundsTop = 20;

        /// <summary>
        /// Lays out characters charFrom to charTo on one page, then draws the header and footer.
        /// The message returns the index of the first character that did not fit, which serves as
        /// charFrom for the next page; once it reaches charTo the text is finished. FormatRangeDone
        /// follows the last page.
        /// </summary>
        public int FormatRange(bool measureOnly, PrintPageEventArgs e, int charFrom, int charTo, int pageNumber,
          string appName, string docName)
        {
            // Specify which characters to print
            STRUCT_CHARRANGE ch;
            ch.cpMin = charFrom;
            ch.cpMax = charTo;

            // Specify the area inside page margins
            STRUCT_RECT rc;
            // Margins arrive in hundredths of an inch, and EM_FORMATRANGE expects twips; the top
            // edge is moved down by offsetMarginBoundsTop to make room for the header.
            rc.top = HundredthInchToTwips(e.MarginBounds.Top + offsetMarginBoundsTop);
            rc.bottom = HundredthInchToTwips(e.MarginBounds.Bottom);
            rc.left = HundredthInchToTwips(e.MarginBounds.Left);
            rc.right = HundredthInchToTwips(e.MarginBounds.Right);

            // Specify the entire page
            STRUCT_RECT rcPage;
            rcPage.top = HundredthInchToTwips(e.PageBounds.Top);
            rcPage.bottom = HundredthInchToTwips(e.PageBounds.Bottom);
            rcPage.left = HundredthInchToTwips(e.PageBounds.Left);
            rcPage.right = HundredthInchToTwips(e.PageBounds.Right);

            // Get the device context of the printer
            IntPtr hdc = e.Graphics.GetHdc();

            // Fill the structure
            STRUCT_FORMATRANGE srStruct;
            // The printer DC is both the rendering and the measuring device, so line breaks follow
            // printer metrics.
            srStruct.chrg = ch;
            srStruct.hdc = hdc;
            srStruct.hdcTarget = hdc;
            srStruct.rc = rc;
            srStruct.rcPage = rcPage;

            // Convert to IntPtr
            int intMeasureOnly = measureOnly ? 0 : 1;
            // The message takes a pointer, so the struct is copied into unmanaged memory.
            // SendMessage returns only after the control has handled it, so the block can be freed
            // right afterwards. wParam 0 only measures; 1 also renders.
            IntPtr lparam = Marshal.AllocCoTaskMem(Marshal.SizeOf(srStruct));
            Marshal.StructureToPtr(srStruct, lparam, false);

            // Send the appropriate EM_FORMATRANGE message to the edit control
            int res = SendMessage(Handle, EM_FORMATRANGE, intMeasureOnly, lparam);

            Marshal.FreeCoTaskMem(lparam);
            // The DC must be released before e.Graphics draws below; while the handle is held,
            // drawing calls on that Graphics fail.
            e.Graphics.ReleaseHdc(hdc);

            // Draw headers and footers
            Font font = new Font("Arial", 24);
            SolidBrush brush = new SolidBrush(Color.Black);
            // The application name is drawn at Top-20, above the rule at Top+20 that separates the
            // header from the body text.
            PointF headerPointF = new PointF(e.MarginBounds.Left, e.MarginBounds.Top - offsetMarginBoundsTop);
            e.Graphics.DrawString(MainForm.ApplicationName, font, brush, headerPointF);
            
            // Print ApplicationPrintProductVersion on Header
            Font versionFont = new Font("Arial", 18);
            // Measured in the same 24-point font the name was drawn in, so the 18-point version
            // text starts where the name ends.
            SizeF productVersionSizeF = e.Graphics.MeasureString(MainForm.ApplicationName, font);
            headerPointF = new PointF(e.MarginBounds.Left + productVersionSizeF.Width, e.MarginBounds.Top-12);
            e.Graphics.DrawString(MainForm.ApplicationPrintProductVersion, versionFont, brush, headerPointF);
            
            Pen pen = new Pen(brush, 1);
            e.Graphics.DrawLine(pen, e.MarginBounds.Left,
                                     e.MarginBounds.Top + offsetMarginBoundsTop,
                                     e.MarginBounds.Right,
                                     e.MarginBounds.Top + offsetMarginBoundsTop);
            
            // A second rule marks the bottom margin; both footer strings are drawn 10 units below
            // it.
            e.Graphics.DrawLine(pen, e.MarginBounds.Left,
                                     e.MarginBounds.Bottom,
                                     e.MarginBounds.Right,
                                     e.MarginBounds.Bottom);
            pen.Dispose();
            versionFont.Dispose();
            font.Dispose();
            
            font = new Font("Arial", 9);
            // The left footer shows docName; the page number goes on the right.
            string strFooter = docName;
            SizeF sizeFooter = e.Graphics.MeasureString(strFooter, font);
            PointF footerPoint = new PointF(e.MarginBounds.Left,
                                            e.MarginBounds.Bottom + 10);
            e.Graphics.DrawString(strFooter, font, brush, footerPoint);
            font.Dispose();
            
            font = new Font("Arial", 9);
            strFooter = "Page " + pageNumber.ToString();
            sizeFooter = e.Graphics.MeasureString(strFooter, font);
            // The page number is right-aligned so that it ends at the right margin.
            footerPoint = new PointF(e.MarginBounds.Right - sizeFooter.Width,
                                     e.MarginBounds.Bottom + 10);
            e.Graphics.DrawString(strFooter, font, brush, footerPoint);
            font.Dispose();
            brush.Dispose();

            return res;
        }

        /// <summary>
        /// One inch is 1440 twips or 100 hundredths, hence the factor 14.4: 850 (8.5 in) becomes
        /// 12240. Any fraction is truncated.
        /// </summary>
        private int HundredthInchToTwips(int n)
        {
            return (int)(n * 14.4);
        }

        /// <summary>
        /// EM_FORMATRANGE with a null lParam makes the control free the layout data it cached for
        /// the printer DC; send it once after the last page.
        /// </summary>
        public void FormatRangeDone()
        {
            IntPtr lparam = new IntPtr(0);
            SendMessage(Handle, EM_FORMATRANGE, 0, lparam);
        }

        #endregion

        #region Change text Style Methods

        /// <summary>
        /// With at most one character selected and SelectionFont known, the font is replaced
        /// directly. Otherwise each character goes through rtbTemp on its own, because a selection
        /// that mixes fonts reports SelectionFont as null. Each character keeps its own size and
        /// style: "ab" with a in 10pt bold and b in 12pt regular becomes Arial 10pt bold and Arial
        /// 12pt regular.
        /// </summary>
        public void ChangeFont(string fontFamily)
        {
            int selpos = base.SelectionStart;
            int len = this.SelectionLength;
            int begpos = 0;

            if (len <= 1 && base.SelectionFont != null)					// single character or no selection, no temp rtb needed
            {
                base.SelectionFont = new Font(fontFamily, base.SelectionFont.Size, base.SelectionFont.Style);
            }
            else
            {
                // The copied RTF starts at index 0 in rtbTemp, which is why begpos is 0.
                rtbTemp.Rtf = base.SelectedRtf;
                for (int i = 0; i < len; i++)
                {
                    rtbTemp.Select(begpos + i, 1);
                    rtbTemp.SelectionFont = new Font(fontFamily, rtbTemp.SelectionFont.Size, rtbTemp.SelectionFont.Style);
                }
                rtbTemp.Select(begpos, len);
                // Replacing SelectedRtf drops the selection, so the same range is selected again
                // for any later style call.
                base.SelectedRtf = rtbTemp.SelectedRtf;
                base.Select(selpos, len);
            }
        }

        /// <summary>
        /// When add is true, style is ORed into each character's flags; otherwise it is masked out.
        /// Removing Bold from Bold|Italic leaves Italic, and every other flag is kept.
        /// </summary>
        public void ChangeFontStyle(FontStyle style, bool add)
        // FontStyle: Regular, Bold, Italic, StrikeOut, Underline
        {
            int selpos = base.SelectionStart;
            int len = this.SelectionLength;
            int begpos = 0;

            if (len <= 1 && base.SelectionFont != null)					// single character or no selection, no temp rtb needed
            {
                if (add)
                    base.SelectionFont = new Font(base.SelectionFont, (base.SelectionFont.Style | style));
                else
                    base.SelectionFont = new Font(base.SelectionFont, (base.SelectionFont.Style & ~style));
            }
            else
            {
                rtbTemp.Rtf = base.SelectedRtf;
                for (int i = 0; i < len; i++)
                {
                    rtbTemp.Select(begpos + i, 1);
                    if (add)
                        rtbTemp.SelectionFont = new Font(rtbTemp.SelectionFont, (rtbTemp.SelectionFont.Style | style));
                    else
                        rtbTemp.SelectionFont = new Font(rtbTemp.SelectionFont, (rtbTemp.SelectionFont.Style & ~style));
                }
                rtbTemp.Select(begpos, len);
                base.SelectedRtf = rtbTemp.SelectedRtf;
                base.Select(selpos, len);
            }
        }

        public void ChangeFontSize(float fontSize)
        {
            // Checked before the selection is read, so an invalid size leaves the text untouched.
            if (fontSize <= 0)											// Invalid size parameter, exception thrown
                throw new InvalidProgramException("Invalid font size parameter to ChangeFontSize");

            int selpos = base.SelectionStart;
            int len = this.SelectionLength;
            int begpos = 0;

            if (len <= 1 && base.SelectionFont != null)					// single character or no selection, no temp rtb needed
            {
                base.SelectionFont = new Font(base.SelectionFont.FontFamily, fontSize, base.SelectionFont.Style);
            }
            else
            {
                rtbTemp.Rtf = base.SelectedRtf;
                for (int i = 0; i < len; i++)
                {
                    rtbTemp.Select(begpos + i, 1);
                    rtbTemp.SelectionFont = new Font(rtbTemp.SelectionFont.FontFamily, fontSize, rtbTemp.SelectionFont.Style);
                }
                rtbTemp.Select(begpos, len);
                base.SelectedRtf = rtbTemp.SelectedRtf;
                base.Select(selpos, len);
            }
        }

        public void ChangeFontColor(Color newColor)
        {
            int selpos = base.SelectionStart;
            int len = this.SelectionLength;
            int begpos = 0;

            // Colour needs no font, but SelectionFont is still tested so that mixed-font
            // selections take the per-character route.
            if (len <= 1 && base.SelectionFont != null)					// single character or no selection, no temp rtb needed
            {
                base.SelectionColor = newColor;
            }
            else
            {
                rtbTemp.Rtf = base.SelectedRtf;
                for (int i = 0; i < len; i++)
                {
                    rtbTemp.Select(begpos + i, 1);
                    rtbTemp.SelectionColor = newColor;
                }
                rtbTemp.Select(begpos, len);
                base.SelectedRtf = rtbTemp.SelectedRtf;
                base.Select(selpos, len);
            }
        }
        
        /// <summary>
        /// Describes the selection as one Font. Style keeps only the flags set on every character,
        /// and name and size come from the characters when they all agree, otherwise from rtbTemp's
        /// default Font. Example: a in Arial 10pt bold and b in Arial 12pt bold italic give Arial,
        /// rtbTemp's default size, Bold.
        /// </summary>
        public Font GetFontDetails()
        {
            int selpos = base.SelectionStart;
            int len = this.SelectionLength;
            int begpos = 0;
            string fname;
            float fsize;
            // Starts with every flag set, so each AND below keeps only the flags shared by all
            // characters read so far.
            FontStyle fstyle = FontStyle.Regular | FontStyle.Bold | FontStyle.Italic | FontStyle.Strikeout | FontStyle.Underline;

            if (len <= 1)												// single character or no selection, no temp rtb needed
            {
                // For an empty or one-character selection, this falls back to the control's own
                // Font when SelectionFont is null.
                if (base.SelectionFont != null)
                    return base.SelectionFont;
                else
                    return this.Font;
            }
            else
            {
                rtbTemp.Rtf = base.SelectedRtf;
                rtbTemp.Select(begpos, 1);
                fname = rtbTemp.SelectionFont.Name;
                fsize = rtbTemp.SelectionFont.Size;
                fstyle = fstyle & rtbTemp.SelectionFont.Style;
                for (int i = 1; i < len; i++)
                {
                    rtbTemp.Select(begpos + i, 1);
                    fstyle = fstyle & rtbTemp.SelectionFont.Style;
                    // Once a mismatch clears fname to "" or fsize to 0, the value marks the
                    // selection as mixed and triggers the fallback below.
                    if (fname != rtbTemp.SelectionFont.FontFamily.Name)
                        fname = "";
                    if (fsize != rtbTemp.SelectionFont.Size)
                        fsize = 0;
                }
                if (fname == "")
                    fname = rtbTemp.Font.FontFamily.Name;
                if (fsize == 0)
                    fsize = rtbTemp.Font.Size;
                Font fd = new Font(fname, fsize, fstyle);
                return fd;
            }
        }

        #endregion

        #region Report styles

        /// <summary>
        /// Runs four changes in turn on the current selection; on a long selection, each one
        /// rewrites it through rtbTemp.
        /// </summary>
        public void SetTitleStyle()
        {
            ChangeFont("Arial");
            ChangeFontSize(18);
            ChangeFontStyle(FontStyle.Bold, true);
            ChangeFontColor(Color.Navy);
        }

        public void SetHeadingStyle()
        {
            ChangeFont("Arial");
            ChangeFontSize(14);
            ChangeFontStyle(FontStyle.Bold, true);
            ChangeFontColor(Color.Navy);
        }

        public void SetHeading2Style()
        {
            ChangeFont("Arial");
            ChangeFontSize(9);
            ChangeFontStyle(FontStyle.Bold, true);
            ChangeFontColor(Color.Black);
        }

        public void SetHeading3Style()
        {
            ChangeFont("Arial");
            ChangeFontSize(9);
            ChangeFontStyle(FontStyle.Bold, true);
            ChangeFontColor(Color.Black);
        }

        /// <summary>
        /// Only removes Bold; italic, underline and any other flags already on the text stay.
        /// </summary>
        public void SetNormalStyle()
        {
            ChangeFont("Arial");
            ChangeFontSize(9);
            ChangeFontStyle(FontStyle.Bold, false);
            ChangeFontColor(Color.Black);
        }

        public void SetNormalRedStyle()
        {
            ChangeFont("Arial");
            ChangeFontSize(9);
            ChangeFontStyle(FontStyle.Bold, false);
            ChangeFontColor(Color.Red);
        }

        public void SetNormalBlueStyle()
        {
            ChangeFont("Arial");
            ChangeFontSize(9);
            ChangeFontStyle(FontStyle.Bold, false);
            ChangeFontColor(Color.Blue);
        }

        public void SetNormalGreenStyle()
        {
            ChangeFont("Arial");
            ChangeFontSize(9);
            ChangeFontStyle(FontStyle.Bold, false);
            ChangeFontColor(Color.Green);
        }

        #endregion

        #region Append format text

        public void AppendNewLine()
        {
            AppendText(newLine);
        }

        public void AppendTab()
        {
            AppendText(newTab);
        }

        public void AppendPageBreak()
        {
            AppendText(newPageBreak);
        }

        /// <summary>
        /// Declared without override, so it hides RichTextBox.AppendText, and calls made through a
        /// RichTextBox reference reach the base method. Null or empty text is skipped.
        /// </summary>
        public void AppendText(string text)
        {
            if (text != null && text.Length > 0)
            {
                base.AppendText(text);
            }
        }

        /// <summary>
        /// Writes text and appendText separated by one tab, so a label and its value line up in
        /// columns.
        /// </summary>
        public void AppendFormatingText(string text, string appendText)
        {
            AppendText(text);
            AppendText("\t");
            AppendText(appendText);
        }

        /// <summary>
        /// Same as AppendFormatingText, indented by one leading tab; the 2x variant below adds two.
        /// </summary>
        public void AppendTabFormatingText(string text, string appendText)
        {
            AppendText(newTab);
            AppendFormatingText(text, appendText);
        }
        
        public void Append2xTabFormatingText(string text, string appendText)
        {
            AppendText(newTab); 
            AppendText(newTab); 
            AppendFormatingText(text, appendText);
        }
        #endregion
    }
}
