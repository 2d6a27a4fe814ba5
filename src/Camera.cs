/*
 * Shows a dialog for picking a video capture device and resolution, previewing it live and
 * capturing one still frame as JPEG bytes. The constructor lists the devices once. Load fills the
 * camera combo and selects the first entry, which opens that camera through SetCamera and then
 * fills the resolution combo. A left-button drag on the preview zooms to a region. A snapshot
 * swaps the preview for a still image and shows OK and Cancel. OK ends the dialog with
 * CurrentPicture set, and Cancel discards the still and returns to the preview.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;

using DirectShowLib;

using log4net;
using Point = System.Drawing.Point;

namespace LocalServiceManager
{
  public partial class CameraForm : Form
  {
    /// <summary>
    /// Shared by all instances; every caught exception in the form is written here before anything
    /// is shown to the user.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger("CameraForm");   // Logging.                         

    #region Data

    /// <summary>
    /// JPEG bytes of the captured still, or null while there is none; write it through
    /// CurrentPicture so the OK and Cancel enabled state follows it.
    /// </summary>
    private byte[] currentPicture;

    private bool hasDevices;

    private bool _bDrawMouseSelection = false;
    /// <summary>
    /// Selection in normalized frame coordinates: left and top come from the mouse-down point, and
    /// right and bottom follow the drag.
    /// </summary>
    private NormalizedRect _MouseSelectionRect = new NormalizedRect(0.0f, 0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Once set, mouse down, move and up all return early, so only one zoom selection is taken.
    /// </summary>
    private bool _bZoomed = false;
    /// <summary>
    /// Frame size divided by the selection size along the side that was kept, e.g. 480 / 192 = 2.5.
    /// </summary>
    private double _fZoomValue = 1.0f;

    /// <summary>
    /// Device list built in the constructor; combo index i maps to Devices[i] because
    /// FillCameraList adds the devices in that order.
    /// </summary>
    private Camera_NET.CameraChoice _CameraChoice;

    /// <summary>
    /// Reads the error captions from the SettingsForm resources, not from this form's own
    /// resources.
    /// </summary>
    private System.Resources.ResourceManager LocalResourceManager;
    #endregion

    #region Public Properties

    /// <summary>
    /// Set after a snapshot and cleared on Cancel; callers read it once the dialog returns OK.
    /// </summary>
    public byte[] CurrentPicture
    {
      get { return currentPicture; }
      set
      {
        currentPicture = value;
        // Keeps OK and Cancel enabled only while a picture is held.
        EnableDisableButtons();
      }
    }

    //  Returns true if devices were found with the Update Device List was requested in the constructor.
    public bool HasDevices
    {
      get { return hasDevices; }
    }

    #endregion

    #region Initialize


    public CameraForm()
    {
      InitializeComponent();

      // OK and Cancel stay hidden until a snapshot exists.
      this.btnOK.Visible = false;
      this.btnCancel.Visible = false;
    
      LocalResourceManager = new System.Resources.ResourceManager("LocalServiceManager.SettingsForm"
                                                                               , typeof(SettingsForm).Assembly);

      // If enumeration throws, the form still builds, with HasDevices false and _CameraChoice
      // possibly unusable, so callers should check HasDevices before showing it.
      try
      {
        _CameraChoice = new Camera_NET.CameraChoice();
        _CameraChoice.UpdateDeviceList();
        hasDevices = _CameraChoice.Devices != null && _CameraChoice.Devices.Count > 0;
      }
      catch (Exception ex)
      {
        log.Error(ex);
        hasDevices = false;
        return;
      }
    }

    private void CameraForm_Load(object sender, EventArgs e)
    {
      // Goes through the setter so the buttons start disabled.
      CurrentPicture = null;
      //  Fill camera list.
      FillCameraList();

      if (comboBoxCameraList.Items.Count > 0)
      {
        // Changing the index from -1 to 0 raises comboBoxCameraList_SelectedIndexChanged, which
        // opens the camera before the resolution list below is read.
        comboBoxCameraList.SelectedIndex = 0;
      }

      //  Fill resolution list.
      FillResolutionList();

      cameraControl.MixerEnabled = false;

      EnableDisableButtons();
    }

    private void CameraForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Releases the device when the dialog closes, whichever button closed it.
      cameraControl.CloseCamera();
    }

    #endregion


    #region Handle Controls
    /// <summary>
    /// Create the chosen camera.
    /// </summary>
    /// <param name="camera_moniker"></param>
    /// <param name="resolution"></param>
    private void SetCamera(IMoniker camera_moniker, Camera_NET.Resolution resolution)
    {
      // A failure is reported in a message box and not rethrown, so callers cannot tell success
      // from the call; they must check CameraCreated.
      try
      {
        cameraControl.SetCamera(camera_moniker, resolution);
      }
      catch (Exception ex)
      {
        log.Error(ex);
        MessageBox.Show(ex.Message, this.LocalResourceManager.GetString("ErrorRunning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }

      if (!cameraControl.CameraCreated)
        return;

      cameraControl.MixerEnabled = false;
    }

    /// <summary>
    /// Take a snapshot of the next frame delivered by the source filter.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonSnapshotNextSourceFrame_Click(object sender, EventArgs e)
    {
      // Returns without effect while no camera is open, e.g. after an open error.
      if (!cameraControl.CameraCreated)
        return;

      Bitmap snapshot = null;
      try
      {
        snapshot =  cameraControl.SnapshotSourceImage();
      }
      catch (Exception ex)
      {
        log.Error(ex);
        MessageBox.Show(ex.Message, this.LocalResourceManager.GetString("ErrorSnapshot"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return;
      }

      if (snapshot == null)
        return;

      this.pictureBoxScreenshot.Image = snapshot;
      this.pictureBoxScreenshot.Update();
      CenterPictureBox(this.pictureBoxScreenshot, snapshot);
      this.pictureBoxScreenshot.Visible = true;
      this.cameraControl.Visible = false;
      // The still is re-encoded as JPEG at quality 80, and these bytes are the dialog's result.
      this.CurrentPicture = imageToByteArray(this.pictureBoxScreenshot.Image);

      this.btnOK.Visible = true;
      this.btnCancel.Visible = true;
      // The snapshot button is hidden so only OK or Cancel can follow a capture.
      this.buttonSnapshotNextSourceFrame.Visible = false;

      EnableDisableButtons();      
    }

    // Display the device filter property page.
    private void buttonCameraSettings_Click(object sender, EventArgs e)
    {
      if (cameraControl.CameraCreated)
      {
        // Passes the form handle so the device property page is owned by this window.
        Camera_NET.Camera.DisplayPropertyPage_Device(cameraControl.Moniker, this.Handle);
      }
    }

    #endregion

    private void buttonSnapshotNextSourceFrame_MouseEnter(object sender, EventArgs e)
    {
      this.buttonSnapshotNextSourceFrame.BackgroundImage = LocalServiceManager.Properties.Resources.Camera_hover1;
    }

    private void buttonSnapshotNextSourceFrame_MouseLeave(object sender, EventArgs e)
    {
      this.buttonSnapshotNextSourceFrame.BackgroundImage = LocalServiceManager.Properties.Resources.Camera1;
    }

    private void btnCancel_MouseEnter(object sender, EventArgs e)
    {
      this.btnCancel.BackgroundImage = LocalServiceManager.Properties.Resources.Delete_hover1;
    }

    private void btnCancel_MouseLeave(object sender, EventArgs e)
    {
      this.btnCancel.BackgroundImage = LocalServiceManager.Properties.Resources.Delete1;
    }

    private void btnOK_MouseEnter(object sender, EventArgs e)
    {
      this.btnOK.BackgroundImage = LocalServiceManager.Properties.Resources.Check_hover1;
    }

    private void btnOK_MouseLeave(object sender, EventArgs e)
    {
      this.btnOK.BackgroundImage = LocalServiceManager.Properties.Resources.Check1;
    }

    private void settingsBtn_MouseEnter(object sender, EventArgs e)
    {
      this.settingsBtn.BackgroundImage = LocalServiceManager.Properties.Resources.Settings_hover1;
    }

    private void settingsBtn_MouseLeave(object sender, EventArgs e)
    {
      this.settingsBtn.BackgroundImage = LocalServiceManager.Properties.Resources.Settings1;
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      // Setting DialogResult ends a modal ShowDialog; the buttons are reset below for the next
      // time the form is shown.
      this.DialogResult = DialogResult.OK;

      this.btnOK.Visible = false;
      this.btnCancel.Visible = false;
      this.buttonSnapshotNextSourceFrame.Visible = true;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {

      this.CurrentPicture = null;
      // Disposes the bitmap before dropping it, then restores the live preview.
      this.pictureBoxScreenshot.Image?.Dispose();
      this.pictureBoxScreenshot.Image = null;
      this.pictureBoxScreenshot.Visible = false;
      this.cameraControl.Visible = true;

      this.btnOK.Visible = false;
      this.btnCancel.Visible = false;
      this.buttonSnapshotNextSourceFrame.Visible = true;
    }

    private void cameraControl_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left)
        return;

      if (!cameraControl.CameraCreated)
        return;

      if (_bZoomed)
        return;

      // A selection starts as a zero-size rectangle at the press point; the move handler grows it.
      PointF mouseDown = cameraControl.ConvertWinToNorm(new PointF(e.X, e.Y));
      _MouseSelectionRect = new NormalizedRect(mouseDown.X, mouseDown.Y, mouseDown.X, mouseDown.Y);
      _bDrawMouseSelection = true;
    }

    private void cameraControl_MouseUp(object sender, MouseEventArgs e)
    {
      if (_bZoomed)
        return;

      if (_bDrawMouseSelection == false)
        return;

      // Selections that are too small, reversed or outside the frame are dropped without zooming.
      if (false == IsMouseSelectionRectCorrectAndGood())
      {
        _bDrawMouseSelection = false;
        return;
      }

      int iWidth = cameraControl.Resolution.Width;
      int iHeight = cameraControl.Resolution.Height;

      double fWidth = iWidth * (_MouseSelectionRect.right - _MouseSelectionRect.left);
      double fHeight = iHeight * (_MouseSelectionRect.bottom - _MouseSelectionRect.top);

      // Worked case at 640x480: selection 0.2 to 0.5 wide and 0.2 to 0.6 high gives 192x192 px, so
      // the source ratio 1.33 is at least the new ratio 1.0.
      double fSrcAspRatio = (double)iWidth / iHeight;
      double fNewAspRatio = fWidth / fHeight;

      // Keep aspect ratio of source.

      if (fSrcAspRatio >= fNewAspRatio)
      {
        // Extend rectangle in width direction.
        double fWidthCorrected = (fHeight * fSrcAspRatio);
        // Continuing the case: corrected width 256 px, so half of the 64 px excess (0.05) is taken
        // off each side, giving left 0.15 and right 0.55, and the zoom is 480 / 192 = 2.5.
        _MouseSelectionRect.left -= (float)((fWidthCorrected - fWidth) / 2.0f / iWidth);
        _MouseSelectionRect.right += (float)((fWidthCorrected - fWidth) / 2.0f / iWidth);
        _fZoomValue = iHeight / fHeight;
      }
      else
      {
        // Extend rectangle in height direction.
        double fHeightCorrected = (fWidth / fSrcAspRatio);
        _MouseSelectionRect.top -= (float)((fHeightCorrected - fHeight) / 2.0f / iHeight);
        _MouseSelectionRect.bottom += (float)((fHeightCorrected - fHeight) / 2.0f / iHeight);

        _fZoomValue = iWidth / fWidth;
      }

      // A widened selection near an edge is shifted back inside the frame.
      float dx = Math.Max(0f, -_MouseSelectionRect.left) - Math.Max(0f, _MouseSelectionRect.right - 1f);
      float dy = Math.Max(0f, -_MouseSelectionRect.top) - Math.Max(0f, _MouseSelectionRect.bottom - 1f);
      _MouseSelectionRect.left += dx; _MouseSelectionRect.right += dx; _MouseSelectionRect.top += dy; _MouseSelectionRect.bottom += dy;

      // Display zoomed.
      Rectangle rectZoomed = new Rectangle();
      // Back to pixels for ZoomToRect.
      rectZoomed.X = (Int32)(_MouseSelectionRect.left * iWidth);
      // The case above gives roughly X 96, Y 96, W 256 and H 192 px; the casts truncate toward
      // zero.
      rectZoomed.Y = (Int32)(_MouseSelectionRect.top * iHeight);
      rectZoomed.Width = (Int32)((_MouseSelectionRect.right - _MouseSelectionRect.left) * iWidth);
      rectZoomed.Height = (Int32)((_MouseSelectionRect.bottom - _MouseSelectionRect.top) * iHeight);

      cameraControl.ZoomToRect(rectZoomed);

      // _MouseSelectionRect shows the region in the _NEW_ video.

      _bZoomed = true;
      // Ending the drag here lets a later mouse move no longer change the rectangle.
      _bDrawMouseSelection = false;
    }

    private void cameraControl_MouseMove(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left)
        return;

      if (!cameraControl.CameraCreated)
        return;

      if (_bZoomed)
        return;

      if (_bDrawMouseSelection == false)
        return;

      PointF mouseMove = cameraControl.ConvertWinToNorm(new PointF(e.X, e.Y));

      // Only the far corner moves, so a drag up or left makes right or bottom smaller than left or
      // top, and the mouse-up check rejects it.
      _MouseSelectionRect.right = mouseMove.X;
      _MouseSelectionRect.bottom = mouseMove.Y;
    }

    private bool IsMouseSelectionRectCorrect()
    {
      // Rejects an almost zero width, for example a click without a drag.
      if (Math.Abs(_MouseSelectionRect.right - _MouseSelectionRect.left) < float.Epsilon * 10)
        return false;

      if (Math.Abs(_MouseSelectionRect.bottom - _MouseSelectionRect.top) < float.Epsilon * 10)
        return false;

      if (_MouseSelectionRect.left >= _MouseSelectionRect.right)
        return false;

      if (_MouseSelectionRect.top >= _MouseSelectionRect.bottom)
        return false;

      // The normalized rectangle must lie within 0 to 1 on both axes.
      if (_MouseSelectionRect.left < 0.0) return false;
      if (_MouseSelectionRect.top < 0.0) return false;
      if (_MouseSelectionRect.right > 1.0) return false;
      if (_MouseSelectionRect.bottom > 1.0) return false;

      return true;
    }

    private bool IsMouseSelectionRectCorrectAndGood()
    {
      if (IsMouseSelectionRectCorrect() == false)
        return false;

      // Also requires each side to span at least 10% of the frame, which caps the zoom at about
      // 10x.
      if ((Math.Abs(_MouseSelectionRect.right - _MouseSelectionRect.left) < 0.10f) ||
        (Math.Abs(_MouseSelectionRect.bottom - _MouseSelectionRect.top) < 0.10f))
        return false;

      return true;
    }

    /// <summary>
    /// The video input device selection has changed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void comboBoxCameraList_SelectedIndexChanged(object sender, EventArgs e)
    {
      // A negative index means no device is chosen, so the camera is closed and the resolution
      // list is emptied below.
      if (comboBoxCameraList.SelectedIndex < 0)
      {
        cameraControl.CloseCamera();
      }
      else
      {
        // A null resolution leaves the choice of format to the camera control.
        SetCamera(_CameraChoice.Devices[comboBoxCameraList.SelectedIndex].Mon, null);
      }

      // Refilled after every device change because each device has its own resolution list.
      FillResolutionList();
    }

    /// <summary>
    /// The resolution has changed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void comboBoxResolutionList_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!cameraControl.CameraCreated)
        return;

      int iSelResolution = comboBoxResolutionList.SelectedIndex;
      if (iSelResolution < 0)
        return;

      // The list is read again from the device, so its index i must match combo item i as
      // FillResolutionList added it.
      Camera_NET.ResolutionList resolution_list = Camera_NET.Camera.GetResolutionList(cameraControl.Moniker);
      if (resolution_list == null)
        return;

      if (iSelResolution >= resolution_list.Count)
        return;

      // Check for changed resolution.
      if (resolution_list[iSelResolution].CompareTo(cameraControl.Resolution) == 0)
        return;

      try
      {
        SetCamera(cameraControl.Moniker, resolution_list[iSelResolution]);
      }
      catch (Exception ex)
      {
        log.Error(ex);
        MessageBox.Show(LocalResourceManager.GetString("ErrorResolution"), LocalResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    #region Helper Functions

    /// <summary>
    /// Add the resolutions for the specified video device to the combo box.
    /// </summary>
    private void FillResolutionList()
    {
      // Cleared first, so the combo is empty whenever no camera is open or the device gives no
      // list.
      comboBoxResolutionList.Items.Clear();

      if (!cameraControl.CameraCreated)
        return;

      Camera_NET.ResolutionList resolution_list = Camera_NET.Camera.GetResolutionList(cameraControl.Moniker);
      if (resolution_list == null)
        return;

      int iResCurr = -1; // Index of current resolution.

      // Fill the combo box.
      for (int i = 0; i < resolution_list.Count; i++)
      {
        comboBoxResolutionList.Items.Add(resolution_list[i].ToString());
        if (resolution_list[i].CompareTo(cameraControl.Resolution) == 0)
        {
          iResCurr = i;
        }
      }

      // The current resolution is selected only when it appears in the list; otherwise nothing
      // stays selected.
      if (iResCurr >= 0)
        comboBoxResolutionList.SelectedIndex = iResCurr;
    }

    private void FillCameraList()
    {
      // Rebuilt from the list made in the constructor; devices are not enumerated again.
      comboBoxCameraList.Items.Clear();
      foreach (var device in _CameraChoice.Devices)
      {
        comboBoxCameraList.Items.Add(device.Name);
      }
    }

    private byte[] imageToByteArray(System.Drawing.Image imageIn)
    {
      byte[] byteArray;
      using (var ms = new MemoryStream())
      {
        var jpgEncoder = GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
        var encoderParameters = new System.Drawing.Imaging.EncoderParameters();
        // Quality 80 of 0 to 100 is the single encoder parameter in the set.
        var myEncoderParameter = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 80L);
        encoderParameters.Param[0] = myEncoderParameter;

        imageIn.Save(ms, jpgEncoder, encoderParameters);
        // ToArray copies out only the bytes written, not the stream's whole buffer.
        byteArray = ms.ToArray();      
      }

      return byteArray;
    }

    private System.Drawing.Imaging.ImageCodecInfo GetEncoder(System.Drawing.Imaging.ImageFormat format)
    {
      // Scans the installed codecs for one whose FormatID equals the format Guid, and returns null
      // when none does.
      var codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();
      foreach (var codec in codecs)
      {
        if (codec.FormatID == format.Guid)
        {
          return codec;
        }
      }
      return null;
    }

    /// <summary>
    /// Enable the buttons when a picture is present.
    /// </summary>
    private void EnableDisableButtons()
    {
      // Both buttons are enabled only while a picture is held.
      btnOK.Enabled = currentPicture != null;
      btnCancel.Enabled = currentPicture != null;
    }


    private void comboBoxCameraList_DrawItem(Object sender, DrawItemEventArgs e)
    {
      // An empty list paints only the background and focus box, since there is no item text to
      // read.
      if (comboBoxCameraList.Items.Count == 0)
      {
        e.DrawBackground();
        e.DrawFocusRectangle();
        return;
      }

      // The closed combo is drawn with index -1 when nothing is selected; it then shows the first
      // item's text.
      int index = e.Index >= 0 ? e.Index : 0;
            
            System.Drawing.Brush myBrush = System.Drawing.Brushes.Black;
      e.DrawBackground();
      e.Graphics.DrawString(comboBoxCameraList.Items[index].ToString(), e.Font, myBrush, e.Bounds, System.Drawing.StringFormat.GenericDefault);
      e.DrawFocusRectangle();
    }

    private void comboBoxResolutionList_DrawItem(Object sender, DrawItemEventArgs e)
    {
      if (comboBoxResolutionList.Items.Count == 0)
      {
        e.DrawBackground();
        e.DrawFocusRectangle();
        return;
      }

      // Same fallback as the camera list: index -1 draws item 0.
      int index = e.Index >= 0 ? e.Index : 0;

            System.Drawing.Brush myBrush = System.Drawing.Brushes.Black;
      e.DrawBackground();
      e.Graphics.DrawString(comboBoxResolutionList.Items[index].ToString(), e.Font, myBrush, e.Bounds, System.Drawing.StringFormat.GenericDefault);
      e.DrawFocusRectangle();
    }

    private void CenterPictureBox(System.Windows.Forms.PictureBox picBox, System.Drawing.Bitmap picImage)
    {
      // Only the horizontal position depends on widths, the parent's client width and the camera
      // control's width; the top is fixed at 13.
      picBox.Location = new System.Drawing.Point(picBox.Parent.ClientSize.Width / 2 - this.cameraControl.Width / 2 + 1, 13);
      picBox.Refresh();
    }

    #endregion
  }

  #region Event arg classes
  //  Carries info about an error that has occurred.
  public class ErrorEventArgs : EventArgs
  {
    /// <summary>
    /// Null when built from an exception alone.
    /// </summary>
    private string message;
    /// <summary>
    /// Null when built from a message alone.
    /// </summary>
    private Exception exception;

    //  Error event from an exception.
    public ErrorEventArgs(Exception ex, string message)
    {
      exception = ex;
      this.message = message;
    }

    //  Error event from an exception.
    public ErrorEventArgs(Exception ex)
    {
      exception = ex;
    }

    //  Error event from a message.
    public ErrorEventArgs(string message)
    {
      this.message = message;
    }

    //  Message text for the error/event.
    public string Message
    {
      get { return message; }
    }

    //  Exception associated with the error.  May be null.
    public Exception Exception
    {
      get { return exception; }
    }
  }
  #endregion
}
