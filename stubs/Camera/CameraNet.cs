// Stand-in for the Camera_NET and DirectShowLib webcam libraries and a camera: one device while
// the environment variable LSM_CAMERA_IMAGE names an image file. The preview paints that picture,
// a snapshot returns it (the source frame, whatever the zoom), the resolution list holds its size
// and a zoom crops the preview.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using DirectShowLib;

namespace DirectShowLib
{
    public class NormalizedRect
    {
        public float left, top, right, bottom;

        public NormalizedRect(float left, float top, float right, float bottom)
        {
            this.left = left; this.top = top; this.right = right; this.bottom = bottom;
        }
    }

    /// <summary>A capture device: its moniker names the picture file that stands for the camera.</summary>
    public class DsDevice
    {
        internal DsDevice(string name, IMoniker mon) { Name = name; Mon = mon; }
        public string Name { get; }
        public IMoniker Mon { get; }
    }
}

namespace Camera_NET
{
    /// <summary>Moniker of the stand-in camera: its display name is the picture file.</summary>
    internal class PictureMoniker : IMoniker
    {
        internal PictureMoniker(string file) { File = file; }
        internal string File { get; }
        public void GetDisplayName(IBindCtx pbc, IMoniker pmkToLeft, out string ppszDisplayName) { ppszDisplayName = File; }
        /// <summary>
        /// Only GetDisplayName, Hash and the comparison and state queries answer. The other
        /// IMoniker members throw NotSupportedException, whereas a real DirectShow device moniker
        /// can be bound to its capture filter through BindToObject.
        /// </summary>
        public void BindToObject(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riidResult, out object ppvResult) => throw new NotSupportedException();
        public void BindToStorage(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riid, out object ppvObj) => throw new NotSupportedException();
        public void CommonPrefixWith(IMoniker pmkOther, out IMoniker ppmkPrefix) => throw new NotSupportedException();
        public void ComposeWith(IMoniker pmkRight, bool fOnlyIfNotGeneric, out IMoniker ppmkComposite) => throw new NotSupportedException();
        public void Enum(bool fForward, out IEnumMoniker ppenumMoniker) => throw new NotSupportedException();
        public void GetClassID(out Guid pClassID) => throw new NotSupportedException();
        public void GetSizeMax(out long pcbSize) => throw new NotSupportedException();
        public void GetTimeOfLastChange(IBindCtx pbc, IMoniker pmkToLeft, out FILETIME pFileTime) => throw new NotSupportedException();
        public void Hash(out int pdwHash) { pdwHash = File.GetHashCode(); }
        public void Inverse(out IMoniker ppmk) => throw new NotSupportedException();
        public int IsDirty() => 1;
        public int IsEqual(IMoniker pmkOtherMoniker) => (pmkOtherMoniker as PictureMoniker)?.File == File ? 0 : 1;
        public int IsRunning(IBindCtx pbc, IMoniker pmkToLeft, IMoniker pmkNewlyRunning) => 0;
        public int IsSystemMoniker(out int pdwMksys) { pdwMksys = 0; return 1; }
        public void Load(IStream pStm) => throw new NotSupportedException();
        public void ParseDisplayName(IBindCtx pbc, IMoniker pmkToLeft, string pszDisplayName, out int pchEaten, out IMoniker ppmkOut) => throw new NotSupportedException();
        public void Reduce(IBindCtx pbc, int dwReduceHowFar, ref IMoniker ppmkToLeft, out IMoniker ppmkReduced) => throw new NotSupportedException();
        public void RelativePathTo(IMoniker pmkOther, out IMoniker ppmkRelPath) => throw new NotSupportedException();
        public void Save(IStream pStm, bool fClearDirty) => throw new NotSupportedException();
    }

    public class CameraChoice : IDisposable
    {
        public List<DsDevice> Devices { get; } = new List<DsDevice>();

        public void UpdateDeviceList()
        {
            Devices.Clear();
            string file = Environment.GetEnvironmentVariable("LSM_CAMERA_IMAGE");
            if (File.Exists(file))
                Devices.Add(new DsDevice("Stand-in camera", new PictureMoniker(file)));
        }

        public void Dispose() { Devices.Clear(); }
    }

    public class Resolution : IComparable<Resolution>
    {
        public Resolution(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
        public int CompareTo(Resolution other) =>
            other == null ? 1 : (Width * Height).CompareTo(other.Width * other.Height) is int c && c != 0 ? c : Width.CompareTo(other.Width);
        public override string ToString() => Width + "x" + Height;
    }

    public class ResolutionList : List<Resolution> { }

    public static class Camera
    {
        private static Image Load(IMoniker moniker)
        {
            moniker.GetDisplayName(null, null, out string file);
            using (var image = Image.FromFile(file))
                return new Bitmap(image);
        }

        public static ResolutionList GetResolutionList(IMoniker moniker)
        {
            var list = new ResolutionList();
            if (moniker != null)
                using (var image = Load(moniker))
                    list.Add(new Resolution(image.Width, image.Height));
            return list;
        }

        /// <summary>The device's property page: the picture file that stands for the camera.</summary>
        public static void DisplayPropertyPage_Device(IMoniker moniker, IntPtr hwndOwner)
        {
            // Camera_NET opens the driver's own property dialog for the device; this stub only
            // shows a message box naming the picture file.
            moniker.GetDisplayName(null, null, out string file);
            MessageBox.Show(Control.FromHandle(hwndOwner), "Picture: " + file, "Camera");
        }

        internal static Bitmap Picture(IMoniker moniker) => (Bitmap)Load(moniker);
    }

    /// <summary>Live preview of the camera: paints the camera's picture, cropped by the zoom.</summary>
    public class CameraControl : Control
    {
        private Bitmap frame;
        private Rectangle view;

        public CameraControl() { DoubleBuffered = true; BackColor = Color.Black; }

        /// <summary>
        /// DirectShowLogFilepath and MixerEnabled are only stored in this stub. Nothing is logged
        /// and no mixer is built, unlike Camera_NET, which uses the mixer to draw over the video.
        /// </summary>
        public string DirectShowLogFilepath { get; set; }
        public bool MixerEnabled { get; set; }
        public bool CameraCreated => frame != null;
        public IMoniker Moniker { get; private set; }
        public Resolution Resolution { get; private set; }

        public void SetCamera(IMoniker moniker, Resolution resolution)
        {
            CloseCamera();
            var picture = Camera.Picture(moniker);
            if (resolution != null && (resolution.Width != picture.Width || resolution.Height != picture.Height))
                throw new ArgumentException("Resolution not supported by the camera: " + resolution);
            frame = picture;
            Moniker = moniker;
            Resolution = new Resolution(frame.Width, frame.Height);
            view = new Rectangle(Point.Empty, frame.Size);
            Invalidate();
        }

        public void CloseCamera()
        {
            frame?.Dispose();
            frame = null;
            Moniker = null;
            Resolution = null;
            Invalidate();
        }

        public Bitmap SnapshotSourceImage() => (Bitmap)frame?.Clone();

        public void ZoomToRect(Rectangle rect)
        {
            if (frame == null)
                return;
            rect.Intersect(new Rectangle(Point.Empty, frame.Size));
            if (rect.Width > 0 && rect.Height > 0)
                view = rect;
            Invalidate();
        }

        public PointF ConvertWinToNorm(PointF p) =>
            new PointF(Width > 0 ? p.X / Width : 0f, Height > 0 ? p.Y / Height : 0f);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (frame != null)
                e.Graphics.DrawImage(frame, ClientRectangle, view, GraphicsUnit.Pixel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                CloseCamera();
            base.Dispose(disposing);
        }
    }
}
