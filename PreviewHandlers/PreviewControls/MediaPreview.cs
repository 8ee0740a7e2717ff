using System;
using System.IO;
using System.Windows.Forms;
using AxWMPLib;
using PreviewHandlers.Interfaces;

namespace PreviewHandlers.PreviewControls
{
    /// <summary>
    /// Plays an audio or video file in the media player control.
    /// </summary>
    public class MediaPreview : UserControl, IPreviewControl
    {
        private AxWindowsMediaPlayer axMediaPlayer;

        public MediaPreview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The file handed to the player.
        /// </summary>
        public string FilePath
        {
            get { return axMediaPlayer.URL; }
        }

        public void ShowFile(string p_strFilePath)
        {
            axMediaPlayer.URL = new FileInfo(p_strFilePath).FullName;
        }

        /// <summary>
        /// Plays the file whose path the object holds.
        /// </summary>
        public void ShowObject(PreviewParam p_objPreviewParam)
        {
            ShowFile(Convert.ToString(p_objPreviewParam.m_Preview_object));
        }

        private void InitializeComponent()
        {
            this.axMediaPlayer = new AxWindowsMediaPlayer();
            this.axMediaPlayer.Dock = DockStyle.Fill;
            this.axMediaPlayer.Name = "axMediaPlayer";
            this.Controls.Add(this.axMediaPlayer);
            this.Name = "MediaPreview";
        }
    }
}
