/*
 * Renders every page of a PDF into a bitmap with Docnet (PDFium) and stacks the pages top-down in
 * a scrolling panel. ShowFile reads the whole file into memory and hands the bytes to RenderPages.
 * Only once every page has rendered does it replace the panel's picture boxes, PageImages and
 * FilePath, so a file that fails throws before anything on screen changes. ShowObject treats its
 * object as a path and goes through ShowFile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Docnet.Core;
using Docnet.Core.Models;
using PreviewHandlers.Interfaces;

namespace PreviewHandlers.PreviewControls
{
    /// <summary>
    /// Shows the pages of a PDF file, rendered to pictures by PDFium, one under the other.
    /// </summary>
    public class PdfPreview : UserControl, IPreviewControl
    {
        private FlowLayoutPanel pnlPages;

        public PdfPreview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The file shown.
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// The rendered pages, first page first.
        /// </summary>
        public List<Image> PageImages { get; private set; } = new List<Image>();

        public void ShowFile(string p_strFilePath)
        {
            // Rendering comes first so that an exception from reading or decoding leaves the
            // previous pages and FilePath in place.
            List<Image> objPages = RenderPages(File.ReadAllBytes(p_strFilePath));
            pnlPages.Controls.Clear();
            foreach (Image objPage in objPages)
            {
                // AutoSize makes each box the page's pixel size, and the panel's AutoScroll then
                // scrolls through pages larger than the control.
                pnlPages.Controls.Add(new PictureBox { Image = objPage, SizeMode = PictureBoxSizeMode.AutoSize });
            }
            PageImages = objPages;
            FilePath = p_strFilePath;
        }

        /// <summary>
        /// Shows the PDF file whose path the object holds.
        /// </summary>
        public void ShowObject(PreviewParam p_objPreviewParam)
        {
            ShowFile(Convert.ToString(p_objPreviewParam.m_Preview_object));
        }

        private static List<Image> RenderPages(byte[] p_objPdfBytes)
        {
            List<Image> objPages = new List<Image>();
            using (var objDocReader = DocLib.Instance.GetDocReader(p_objPdfBytes, new PageDimensions(1.0)))
            {
                for (int iPage = 0; iPage < objDocReader.GetPageCount(); iPage++)
                {
                    using (var objPageReader = objDocReader.GetPageReader(iPage))
                    {
                        int iWidth = objPageReader.GetPageWidth();
                        int iHeight = objPageReader.GetPageHeight();
                        // PDFium returns 4 bytes per pixel in B,G,R,A order, with rows packed back
                        // to back; this matches the in-memory layout of Format32bppArgb.
                        byte[] objBgra = objPageReader.GetImage();
                        using (Bitmap objRaw = new Bitmap(iWidth, iHeight, PixelFormat.Format32bppArgb))
                        {
                            BitmapData objData = objRaw.LockBits(new Rectangle(0, 0, iWidth, iHeight), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                            // Rows are copied one at a time because the bitmap's Stride can be
                            // wider than width*4. For a page 3 pixels wide, row 2 starts at byte
                            // 24 of the source and at Scan0 + 2*Stride in the bitmap.
                            for (int iRow = 0; iRow < iHeight; iRow++)
                            {
                                Marshal.Copy(objBgra, iRow * iWidth * 4, objData.Scan0 + iRow * objData.Stride, iWidth * 4);
                            }
                            objRaw.UnlockBits(objData);

                            //PDFium leaves the paper transparent: lay the page on white
                            Bitmap objPage = new Bitmap(iWidth, iHeight, PixelFormat.Format32bppArgb);
                            using (Graphics objGraphics = Graphics.FromImage(objPage))
                            {
                                objGraphics.Clear(Color.White);
                                objGraphics.DrawImage(objRaw, 0, 0, iWidth, iHeight);
                            }
                            // The flattened bitmap is not disposed here, because the returned list
                            // and then the picture boxes go on using it.
                            objPages.Add(objPage);
                        }
                    }
                }
            }
            return objPages;
        }

        private void InitializeComponent()
        {
            this.pnlPages = new FlowLayoutPanel();
            this.pnlPages.AutoScroll = true;
            this.pnlPages.Dock = DockStyle.Fill;
            this.pnlPages.FlowDirection = FlowDirection.TopDown;
            this.pnlPages.WrapContents = false;
            this.pnlPages.Name = "pnlPages";
            this.Controls.Add(this.pnlPages);
            this.Name = "PdfPreview";
        }
    }
}
