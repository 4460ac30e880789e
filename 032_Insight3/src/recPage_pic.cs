/*
 * Lets a user view, create, annotate and store the medical record pictures of one account. The
 * constructor loads the stored images from admin into comboBox1, picks optometry or audio mode,
 * and can start a new picture from a template index. The template radio buttons set panel1's
 * background through getImage and clear the shared overlay collections (poc, blood, eye_color,
 * cdratio, dotmatrix). The mouse handlers on panel1 fill those collections, and panel1_Paint draws
 * them back over the background. button4_Click switches between viewing and editing: on save it
 * captures panel1, or reuses the source file bytes, and stores the result through
 * admin.createMedRecImage. Audio mode adds an audiogram tool that snaps to the
 * audiocolumns/audiorows grid, and a tympanogram drawn from the numeric up-downs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Linq.Expressions;
using System.IO;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using normeto.opti.utilities;
using normeto.libs;
using normeto.opti.cooldoc;
using word = normeto.word;

namespace Insight3 {
  public partial class recPage_pic : System.Windows.Forms.Form {
    /// <summary>
    /// Account whose images are loaded, deleted, saved, logged and printed by this form.
    /// </summary>
    int acctid;

    /// <summary>
    /// Data layer used for every stored-image operation, for printer settings and for the patient
    /// name on printouts.
    /// </summary>
    normeto.libs.NORMETOAdmin admin;  

    /// <summary>
    /// Optional target supplied by the caller; when set, saving or the external editor pushes the
    /// new picture into it and then closes this form.
    /// </summary>
    CNIPictureBox pb;
    /// <summary>
    /// Mouse-down position: the anchor for lines and circles and the spot where a text box is
    /// placed; p2 is the live drag end, and Point.Empty there means no shape preview is in
    /// progress.
    /// </summary>
    System.Drawing.Point p1;
    System.Drawing.Point p2;
    /// <summary>
    /// Points of the freehand or spot stroke being drawn; null when no stroke is active, which
    /// paint and mouseMove both check.
    /// </summary>
    System.Collections.Generic.List<Point> points;
    /// <summary>
    /// User annotations in the order made; undo removes the last, paint draws them in order, and
    /// recPage_pic_Resize rescales them.
    /// </summary>
    PaintObjCollection poc;
    /// <summary>
    /// Red curves built by drawBlood from the two track bars; drawn only in External mode while the
    /// eyelids option is off.
    /// </summary>
    PaintObjCollection blood;
    /// <summary>
    /// Iris and pupil ellipse pairs; paint adds a default pair per eye when the list is empty, and
    /// setEyeColor appends new pairs drawn over the older ones.
    /// </summary>
    PaintObjCollection eye_color;
    /// <summary>
    /// Ellipses built by drawCD from the two up-downs; paint draws them only in Internal mode.
    /// </summary>
    PaintObjCollection cdratio;
    /// <summary>
    /// 17 cells in dot matrix mode: index 0 is the centre circle and 1..16 the 4x4 grid, each
    /// holding a brush number 0..3; null in other modes.
    /// </summary>
    int[] dotmatrix;

    /// <summary>
    /// Dicom makes a save without annotations store the decoded bitmap in currentImageFile rather
    /// than the raw file bytes.
    /// </summary>
    ImageType currentImageType = ImageType.Other;
    /// <summary>
    /// Holds the decoded DICOM bitmap; typed as object, so the save path checks that it is a Bitmap
    /// before converting.
    /// </summary>
    private object currentImageFile;
    /// <summary>
    /// Chooses the audio or optometry variant of a template in getImage.
    /// </summary>
    public enum PicType { Opto, Audio };
    public enum ImageType { Other, Dicom }

    string uploadFile;

    /// <summary>
    /// Initial up-down values from the caller; radioAudio_CheckedChanged applies them once the
    /// audio ranges are set.
    /// </summary>
    decimal? num;
    decimal? num2;
    decimal? num3;
    decimal? num4;

    /// <summary>
    /// Grid point under the cursor in audiogram mode, in panel pixels; Empty after the pointer
    /// leaves or outside the grid templates, which turns off the crosshair and ignores clicks.
    /// </summary>
    Point lineMarker;
    /// <summary>
    /// Audiogram line under construction; saveAudio moves it into poc when it has points.
    /// </summary>
    AudioLine currentAudio;
    /// <summary>
    /// Picture list window; miExternalPicList_Click closes the previous one before opening another.
    /// </summary>
    Form f;
    /// <summary>
    /// panel1 size at the last resize; the ratio of the new size to this one rescales the
    /// annotations.
    /// </summary>
    Size last_size;

    /// <summary>
    /// 11 column x positions and 27 row y positions of the audiogram grid in a 400 by 268 design
    /// space; every use multiplies them by panel1.Width/400 and panel1.Height/268, and the snapping
    /// search needs them ascending.
    /// </summary>
    public int[] audiocolumns = new int[] { 71, 110, 148, 167, 186, 206, 225, 244, 263, 282, 301 };
    public int[] audiorows = new int[] { 59, 66, 74, 81, 89, 97, 104, 112, 119, 127, 134, 142, 151, 158, 165, 173, 181, 189, 196, 204, 212, 220, 227, 234, 242, 249, 256 };

    /// <summary>
    /// Opens with no image preselected, no template (createnew -1), no target box, and shown
    /// modeless.
    /// </summary>
    public recPage_pic(normeto.libs.NORMETOAdmin admin, int _acctid): this(admin, _acctid, 0, 0, -1, null, true) { }
    /// <summary>
    /// Builds the form hidden, starts a new picture, loads the given file by its extension, then
    /// shows the form modally.
    /// </summary>
    public recPage_pic(normeto.libs.NORMETOAdmin admin, int _acctid, string filename) 
      :this(admin, _acctid, 0, 0, -1, null, false) {
      // Entering edit mode resets to the Both template, so this must run before the file is loaded
      // or the template would replace it.
      button4_Click(null, null);
      // The extension test is case-sensitive; every other name goes through the upload path.
      if (filename.EndsWith(".dcm") || filename.EndsWith(".dicom")) {
        uploadFile = filename;
        // If Dicom is already checked, setting Checked raises no event, so the handler is called
        // directly; a string sender makes it use that path instead of opening a dialog.
        if (radioButtonDicom.Checked) radioButtonDicom_CheckedChanged(filename, null);
        else {
          // The handler is detached while checking so the change does not open the file dialog,
          // then reattached and called once with the file name.
          radioButtonDicom.CheckedChanged -= radioButtonDicom_CheckedChanged;
          radioButtonDicom.Checked = true;
          radioButtonDicom.CheckedChanged += radioButtonDicom_CheckedChanged;
          radioButtonDicom_CheckedChanged(filename, null);
        }
      } else {
        uploadFile = filename;
        // Setting Checked raises the upload handler; when it is already checked no event would
        // fire, so it is called directly.
        if (radioButtonUpload.Checked) radioButtonUpload_CheckedChanged(filename, null);
        else radioButtonUpload.Checked = true;
      }
      // Blocks until the user closes the form.
      this.ShowDialog();
    }

    /// <summary>
    /// createnew selects the starting template (-1 means just show the first stored item), _id
    /// preselects a stored image by fid, show makes the form modeless-visible, and num..num4 seed
    /// the tympanogram up-downs.
    /// </summary>
    public recPage_pic(normeto.libs.NORMETOAdmin form, int _acctid, int _id, int _tbl, int createnew, CNIPictureBox _pb, bool show, decimal? num = null, decimal? num2 = null, decimal? num3 = null, decimal? num4 = null, int link = 0 ) {
      admin = form;
      acctid = _acctid;

      pb = _pb;

      System.Collections.Generic.List<normeto.libs.AuditLog_RecordAction.AddWrapper> awr = null;
      // The fetch also returns audit wrappers, which are logged as a View action straight away.
      normeto.libs.File[] pics = admin.getMedRecImage(acctid, out awr);
      normeto.libs.AuditLog_RecordAction.convertAndAdd2(awr, NORMETOAdmin.DataActionType.View, "Displaying", null);
      this.num = num;
      this.num2 = num2;
      this.num3 = num3;
      this.num4 = num4;

      // The overlay collections are created after this and before any selection below, because
      // SelectedIndexChanged and the template handlers read or clear them.
      InitializeComponent();
      // Update GUI Colors
      CrystalGUI.updateGUIcolors(this);
      poc = new PaintObjCollection();
      blood = new PaintObjCollection();
      eye_color = new PaintObjCollection();
      cdratio = new PaintObjCollection();

      // A placeholder string stands in when nothing is stored; the rest of the form tells it apart
      // from real items with an "is File" check.
      if (pics.Length > 0) comboBox1.Items.AddRange(pics); else comboBox1.Items.Add("No Previous Images");
      // Selects the first stored image whose fid matches _id; the selection fires
      // SelectedIndexChanged, which loads it.
      for (int cnt = 0; cnt < pics.Length; cnt++)
        if (pics[cnt].fid == _id) {
          comboBox1.SelectedIndex = cnt;
          break;
        }

      // The audio build forces audio mode and enlarges the window through the link label's toggle.
      if (CrystalGUI.currentVersion == CrystalGUI.Version.Audio) {
        radioAudio.Checked = true;
        linkLabel1_LinkClicked(null, null);
      } else if (CrystalGUI.currentVersion == CrystalGUI.Version.VisionAudio) {
        panelVisionAudio.Visible = true;
        // A picture field linked with 2 is an audio one, as recPage draws it with the audio template.
        if (link == 2) radioAudio.Checked = true;
        linkLabel1_LinkClicked(null, null);
      }

      // Reached only when no stored image matched _id.
      if (comboBox1.SelectedIndex == -1) {
        if (createnew == -1) {
          // Shows the first item, which may be the placeholder.
          if (comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;
        } else {
          // Starts a new picture, then picks the template; cases 0, 1, 3, 9, 10 and 11 line up
          // with getImage's indices, and any other value keeps the Both template chosen by
          // button4_Click.
          button4_Click(null, null);

          switch (createnew) {
            case 0:
              this.radioButtonBoth.Checked = true;
              break;
            case 1:
              this.radioButtonInternal.Checked = true;
              break;
            case 2:
              this.radioButtonExternal.Checked = true;
              break;
            case 3:
              this.radioButtonCornea.Checked = true;
              break;
            case 4:
              this.radioButtonWebCam.Checked = true;
              break;
            case 5:
              this.radioButtonUpload.Checked = true;
              break;
            case 6:
              this.radioButtonDicom.Checked = true;
              break;
            case 7:
              this.radioButtonDicomFolder.Checked = true;
              break;
            case 8:
              this.radioButtonUploadExternal.Checked = true;
              break;
            case 9:
              this.radioButtonDotMatrix.Checked = true;
              break;
            case 10:
              this.radioButtonBlank.Checked = true;
              break;
            case 11:
              this.radioButtonAmsler.Checked = true;
              break;
          }
        }
      }

      // The ini flags are stored inverted: a checked menu item means the ini value is false, and
      // the click handlers write the inverse back.
      miImportXml.Checked = !normeto.libs.NORMETOAdmin.getBoolIniVal("Import_RecPic_XML");
      miDeleteFiles.Checked = !normeto.libs.NORMETOAdmin.getBoolIniVal("Delete_RecPic");
      // Stretches whatever background is set to fill the panel.
      this.panel1.BackgroundImageLayout = ImageLayout.Stretch;

      if (show) this.Show();
      // With the external editor configured, it opens at once; in edit mode that handler stores
      // its result and closes this form.
      if (admin.getComp().useExternalPicEditor) {
        miExternalEditor_Click(null, null);
      }
      // Double buffering smooths the many Invalidate-driven repaints during drags and grid
      // snapping.
      this.DoubleBuffered = true;
    }

    /// <summary>
    /// Path of the last file loaded from disk (upload, folder or DICOM); a save without annotations
    /// reuses its bytes. newestxml is the side text file read into the notes, and tagText keeps the
    /// DICOM tag listing.
    /// </summary>
    string newestimage = null;
    string newestxml = null;
    string tagText = String.Empty;

    /// <summary>
    /// coords holds flat x,y pairs; the right eye is the same shape moved 197 px right, which is
    /// the gap between the two eye outlines drawn in paint. Example: {65,173,64,174} gives
    /// (65,173),(64,174) for the left eye, or (262,173),(261,174) for the right. An odd last value
    /// is dropped by the integer halving.
    /// </summary>
    void addCurve(Color c, bool left, int[] coords) {
      Point[] pa = new Point[coords.Length / 2];
      int shift = 0;
      if (!left) {
        shift = 197;
      }
      for (int i = 0; i < pa.Length; i++) {
        pa[i] = new Point(coords[i * 2] + shift, coords[i * 2 + 1]);
      }
      blood.Add(new FreeHand(pa, c));
    }

    #region Click
    /// <summary>
    /// Also wired to the Alpha radio's Click, so choosing the text tool opens the colour dialog;
    /// cancelling keeps the old colour.
    /// </summary>
    void alphaColor_Click(object sender, EventArgs e) {
      Alpha.Checked = true;
      if (System.Windows.Forms.DialogResult.OK.Equals(colorDialog1.ShowDialog(this))) {
        alphaColor.BackColor = colorDialog1.Color;
      }
    }

    /// <summary>
    /// Only user annotations are undone; template overlays such as blood and eye colours are not
    /// affected.
    /// </summary>
    void miUndo_Click(object sender, EventArgs e) {
      if (poc.Count > 0) {
        poc.RemoveAt(poc.Count - 1);
        panel1.Invalidate();
      }
    }

    /// <summary>
    /// Works only on a real stored item: it deletes it from storage and from the list, puts the
    /// placeholder back when the list empties, and selects index 0, which reloads the view.
    /// </summary>
    void button1_Click(object sender, EventArgs e) {
      object o = comboBox1.SelectedItem;
      if (o is normeto.libs.File) {
        admin.deleteMedRecImage((normeto.libs.File)o);
        comboBox1.Items.RemoveAt(comboBox1.SelectedIndex);
        if (comboBox1.Items.Count == 0) {
          comboBox1.Items.Add("No Previous Images");
        }
        comboBox1.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Keeps the Save Image button's visibility tied to the Delete button's.
    /// </summary>
    void button1_VisibleChanged(object sender, EventArgs e) {
      button2.Visible = button1.Visible;
    }

    void miClear_Click(object sender, EventArgs e) {
      poc.Clear();

      panel1.Invalidate();
    }

    /// <summary>
    /// Writes panel1's background image only; annotations drawn in paint are not part of that
    /// image. The export is recorded in the audit log before the file is written.
    /// </summary>
    void miSaveAs_Click(object sender, EventArgs e) {
      System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      saveFileDialog1.DefaultExt = "png";
      saveFileDialog1.Filter = "PNG Files (*.png)|*.png";
      saveFileDialog1.FileName = "img.png";
      saveFileDialog1.Title = "Save Medical Record Image to a File";

      if (saveFileDialog1.ShowDialog(this).Equals(System.Windows.Forms.DialogResult.OK)) {
        normeto.libs.AuditLog_RecordAction pr_action = new normeto.libs.AuditLog_RecordAction(acctid, null, false, NORMETOAdmin.DataType.MedicalImageInfo, NORMETOAdmin.DataActionType.Copy);
        pr_action.description = "Copying and converting Medical Image to file";
        normeto.libs.AuditLog_RecordAction.add(pr_action);
        string filePath = saveFileDialog1.FileName;
        Image bmp = this.panel1.BackgroundImage;
        bmp.Save(filePath);
      }
    }

    /// <summary>
    /// One button both starts and saves: its text "New" means enter edit mode, anything else means
    /// save. Both menu New and button8 route through here.
    /// </summary>
    void button4_Click(object sender, EventArgs e) {
      // Commits any audiogram line first, so a save includes it and a new picture does not inherit
      // it.
      saveAudio();
      bool go = this.button4.Text.Equals("New");
      // Leaving either mode ends importing from a previous image.
      importPrevChk = false;

      // In edit mode the title box replaces the stored-image list; the same flag drives undo,
      // template choice, tool choice, editable notes and rotate.
      this.comboBox1.Visible = !go;
      this.textBox2.Visible = go;

      miUndo.Enabled = go;
      this.miUndo.Enabled = go;
      this.groupBox1.Enabled = go;
      this.groupBox4.Enabled = go;
      this.textBox1.ReadOnly = !go;
      this.miPrint.Enabled = !go;

      this.button1.Visible = !go;
      this.button8.Visible = !go;
      this.menuItem5.Enabled = go;
      // Import Previous is offered only when real stored images exist.
      if (this.comboBox1.Items.Count > 0 && this.comboBox1.Items[0] is normeto.libs.File) this.importPrev.Visible = go;


      if (go) {
        newestimage = null;
        currentImageType = ImageType.Other;
        currentImageFile = null;

        // Forces the Both template; if it is already checked no event fires, so its handler is
        // called directly.
        if (!this.radioButtonBoth.Checked) {
          this.radioButtonBoth.Checked = true;
        } else {
          radioButtonBoth_CheckedChanged(null, null);
        }
        this.textBox1.Text = string.Empty;
        this.textBox2.Text = "Title";
        this.textBox2.Focus();
        this.button4.Text = "Save";
        this.miNew.Text = "Save Image";
      } else {
        // Capture of panel1 used for the stored bytes and for the caller's picture box.
        Bitmap bmScreenShot = word.Capture.Control(panel1, true, false);

        DateTime? date = DateTime.Now;
        // With an imported base and an empty title, the title becomes "[Updated] ".
        if (importPrevChk && textBox2.Text == string.Empty) textBox2.Text = "[Updated] " + textBox2.Text;
        normeto.libs.File cnimedrecord_img = new normeto.libs.File(0, 0, acctid, 0, textBox2.Text, textBox1.Text, date, String.Empty, 0, null);

        // Stores the panel capture as PNG when there is no source file, when any annotation
        // exists, or when the source exceeds 8388608 bytes (8 MiB). Otherwise the untouched source
        // goes in: example, a 2 MB JPEG with nothing drawn is stored as its own bytes, but one pen
        // stroke switches to the capture. The file size is read only when the first two tests
        // fail.
        if (newestimage == null || poc.Count > 0 || new FileInfo(newestimage).Length > 8388608) {
          using (MemoryStream stream = new MemoryStream()) {
            bmScreenShot.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            cnimedrecord_img.data = stream.ToArray();
            stream.Close();
          }
        } else {
          // Non-DICOM sources store the file bytes; DICOM stores the decoded bitmap held in
          // currentImageFile.
          if (currentImageType.Equals(ImageType.Other)) cnimedrecord_img.data = normeto.libs.File.getBytesFromFile(newestimage, true, true);
          else if (currentImageType.Equals(ImageType.Dicom) && currentImageFile != null) {
            if (currentImageFile is System.Drawing.Bitmap) cnimedrecord_img.data = normeto.libs.NORMETOImage.ImageToByte((System.Drawing.Bitmap)currentImageFile);
          }
        }
        // The new record is stored, appended to the list, and the placeholder is removed once a
        // real item is present.
        admin.createMedRecImage(cnimedrecord_img);
        comboBox1.Items.Add(cnimedrecord_img);
        if (!(comboBox1.Items[0] is normeto.libs.File)) {
          comboBox1.Items.RemoveAt(0);
        }
        // Selecting the new item fires SelectedIndexChanged, which shows the stored picture in
        // view mode.
        comboBox1.SelectedItem = cnimedrecord_img;

        this.button4.Text = "New";
        this.miNew.Text = "Create New Image";

        this.pictureBox1.Visible = false;
        // Source files are removed only for the two upload templates and only when the delete
        // option is on; a file still in use is reported and the save stands.
        if ((radioButtonUploadExternal.Checked || radioButtonUpload.Checked) && miDeleteFiles.Checked) {
          try {
            if (newestimage != null) System.IO.File.Delete(newestimage);
            if (newestxml != null) System.IO.File.Delete(newestxml);
          } catch (IOException ie) {
            System.Windows.Forms.MessageBox.Show(new StringBuilder().AppendLine("Unable to delete files at this time. They are being used by another application.").Append(ie.ToString()).ToString());
          }
        }

        // When a target box was supplied, it gets the capture scaled to its size plus the new
        // record's ids, and this form closes.
        if (this.pb != null) {
          this.pb.BackgroundImage = null;
          this.pb.Image = this.resizeImage(bmScreenShot, this.pb.Size);
          this.pb.setImg(cnimedrecord_img.fid, cnimedrecord_img.table);
          this.pb.Text = cnimedrecord_img.fid.ToString();
          this.Close();
        }
      }
    }
    /// <summary>
    /// Draws a mirrored pair of half parabolas that rise from (155,200) and (340,200) toward each
    /// other. _y = 190 - p.Y, clamped to at least 1, and a = _y / 8649, where 8649 is 93 squared,
    /// so at x = 93 each branch has risen exactly _y. Example: p.Y = 146 (value 1.0) gives _y = 44,
    /// and both branches end near (247,156).
    /// </summary>
    void drawParbola(Point p, Graphics g, Color color) {
      double a = 0;
      int shiftX = 155;
      int shiftY = 200;

      int shiftX2 = 340;
      int shiftY2 = 200;

      int _y = 190 - p.Y;
      if (_y < 1) _y = 1;
      a = _y / 8649f;
      // A 2x2 bitmap is stamped every 0.1 units, 930 stamps per branch, to form the curve.
      Bitmap bmp = new Bitmap(2, 2);
      bmp.SetPixel(0, 0, color);
      bmp.SetPixel(0, 1, color);
      bmp.SetPixel(1, 0, color);
      bmp.SetPixel(1, 1, color);
      // Design coordinates are 400 by 268 and are scaled to the current panel size.
      float ratio_width = panel1.Width / 400f;
      float ratio_height = panel1.Height / 268f;

      for (double x = 0; x < 93; x += 0.1) {
        double x2 = x;
        double y = a * (x2 * x2);
        g.DrawImageUnscaled(bmp, (int)((shiftX + x) * ratio_width), (int)((shiftY - y) * ratio_height));
        g.DrawImageUnscaled(bmp, (int)((shiftX2 - x) * ratio_width), (int)((shiftY2 - y) * ratio_height));
      }
    }

    /// <summary>
    /// Turns the stored picture on view into the base of a new one: button4_Click enters edit mode
    /// and loads the Both template, then the saved background is put back.
    /// </summary>
    void button8_Click(object sender, EventArgs e) {
      Image i = panel1.BackgroundImage;
      button4_Click(null, null);
      panel1.BackgroundImage = i;
    }

    /// <summary>
    /// Eyelids swaps the drawn outlines and blood for a fixed image, so the blood-level sliders are
    /// hidden.
    /// </summary>
    void chkEyeLids_CheckedChanged(object sender, EventArgs e) {
      this.trackBar1.Visible = !this.chkEyeLids.Checked;
      this.trackBar2.Visible = !this.chkEyeLids.Checked;
      panel1.Invalidate();
    }
    #endregion
    /// <summary>
    /// Shows the selected stored image: it clears DICOM state, shrinks the window back if it was
    /// enlarged ("-"), decodes the bytes into the background, and loads the notes. While importing
    /// a previous image, Delete and Update stay hidden so editing continues.
    /// </summary>
    void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
      currentImageType = ImageType.Other;
      currentImageFile = null;
      bool error_on_load = false;
      object o = this.comboBox1.SelectedItem;
      if (o is normeto.libs.File) {
        if (linkLabel1.Text.Equals("-")) {
          linkLabel1_LinkClicked(null, null);
        }
        
        if(!this.importPrevChk) {
          this.button1.Visible = true;
          this.button8.Visible = true;
        }
        normeto.libs.File f = (normeto.libs.File)o;

        try {
          Stream stream = new MemoryStream(f.data);
          Image i = Image.FromStream(stream);
          setImage(i);

        } catch (Exception ex) {
          System.Diagnostics.Debug.WriteLine(ex.ToString());
          panel1.BackgroundImage = null;
          error_on_load = true;
        }
        if (f.description != null) this.textBox1.Text = f.description;
        else this.textBox1.Text = string.Empty;

        panel1.Invalidate();
      } else {
        this.panel1.BackgroundImage = null;
        this.button1.Visible = false;
        this.textBox1.Text = string.Empty;
      }

      if (error_on_load) System.Windows.Forms.MessageBox.Show("Failed to set image from file.");
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Rebuilds both eyes' blood curves from the two track bars: trackBar1 draws unshifted,
    /// trackBar2 shifted to the right-hand outline.
    /// </summary>
    public virtual void drawBlood() {
      this.blood.Clear();
      drawBlood(trackBar1.Value, true);
      this.drawBlood(this.trackBar2.Value, false);

      panel1.Invalidate();
    }
    /// <summary>
    /// Levels are cumulative: 3 adds its own 19 curves plus levels 2 and 1, 2 adds 11 plus level 1,
    /// and 1 adds 10. So level 3 gives 40 curves, level 2 gives 21, and 0 gives none.
    /// </summary>
    public void drawBlood(int num, bool left) {
      Color c = Color.Red;
      if (num == 3) {
        addCurve(c, left, new int[] { 65, 173, 64, 174, 63, 175, 62, 176, 61, 177, 59, 178, 57, 179, 56, 181, 55, 182, 54, 183, 53, 184, 52, 186, 52, 187, 53, 189, 54, 191, 54, 194, 54, 195, 54, 197, 54, 198, 54, 200, 54, 202, 54, 204, 53, 207, 53, 208, 52, 210, 52, 211, 52, 212, 51, 212, 50, 212 });
        addCurve(c, left, new int[] { 99, 186, 99, 187, 99, 188, 98, 188, 98, 189, 98, 190, 97, 190, 97, 191, 96, 192, 95, 194, 94, 197, 94, 200, 93, 203, 93, 205, 93, 207, 93, 208, 93, 209, 93, 212, 93, 213, 93, 214, 93, 215, 93, 216, 93, 217, 93, 219, 93, 221, 93, 224, 93, 225, 92, 227, 92, 228, 92, 229, 91, 229 });
        addCurve(c, left, new int[] { 76, 183, 76, 184, 75, 185, 74, 186, 73, 188, 73, 189, 73, 191, 72, 191, 71, 193, 70, 193, 70, 194, 70, 195, 69, 195, 67, 197, 66, 199, 65, 200, 65, 202, 64, 202, 64, 203, 64, 204, 64, 205, 63, 206, 62, 206, 61, 206, 60, 206, 59, 206 });
        addCurve(c, left, new int[] { 84, 196, 83, 198, 82, 198, 82, 199, 82, 200, 81, 200, 81, 201, 81, 202, 81, 203, 81, 204, 81, 205, 81, 206, 81, 207, 81, 208, 81, 209, 81, 210 });
        addCurve(c, left, new int[] { 73, 211, 72, 211, 71, 212, 70, 212, 69, 213, 69, 214, 68, 214, 68, 215, 68, 216, 68, 217, 68, 218, 68, 219, 68, 220, 68, 221, 68, 222, 67, 223 });
        addCurve(c, left, new int[] { 129, 179, 129, 180, 131, 180, 132, 182, 132, 184, 133, 185, 134, 186, 135, 187, 136, 188, 137, 189, 137, 190, 138, 190, 138, 191, 138, 192, 138, 194, 138, 195, 138, 197, 138, 198, 138, 200, 138, 201, 137, 201, 138, 201, 139, 201, 140, 201, 141, 201, 142, 201, 143, 201, 144, 201, 144, 202, 146, 203, 147, 205, 147, 206, 147, 207, 147, 208, 146, 208, 146, 207 });
        addCurve(c, left, new int[] { 135, 201, 135, 202, 135, 203, 135, 204, 135, 205, 134, 206, 134, 207, 134, 208, 134, 211, 134, 212, 133, 213, 133, 214, 133, 215, 132, 216, 131, 217, 132, 218, 133, 218, 134, 218, 135, 219, 135, 220, 136, 221, 137, 221, 138, 222, 138, 224, 138, 225, 138, 226, 138, 227 });
        addCurve(c, left, new int[] { 182, 170, 182, 169, 180, 169, 179, 168, 178, 168, 174, 167, 169, 164, 165, 163, 162, 163, 161, 162, 160, 162, 159, 162, 158, 162, 157, 162, 157, 161, 155, 161, 154, 161, 154, 159, 154, 158, 153, 158, 152, 158, 151, 157, 149, 157, 148, 157, 146, 157, 145, 157, 144, 157 });
        addCurve(c, left, new int[] { 147, 139, 148, 139, 149, 139, 151, 138, 152, 138, 154, 138, 157, 138, 159, 138, 160, 138, 161, 138, 162, 138, 162, 139, 162, 140, 163, 142, 165, 143, 166, 145, 168, 147, 171, 148, 173, 150, 174, 150, 176, 150, 177, 150, 179, 150, 181, 150, 182, 149, 184, 149, 185, 149, 185, 148, 186, 148, 187, 148, 187, 147, 188, 147, 190, 146, 191, 146, 192, 145, 193, 144, 195, 143 });
        addCurve(c, left, new int[] { 185, 111, 185, 112, 185, 113, 180, 115, 179, 115, 176, 115, 174, 115, 172, 115, 169, 115, 167, 115, 164, 115, 163, 115, 160, 115, 159, 115, 157, 115, 155, 115, 153, 115, 152, 115, 152, 116, 152, 117, 151, 117, 150, 118, 149, 119, 149, 120, 147, 121, 147, 122, 146, 122, 145, 123, 144, 123 });
        addCurve(c, left, new int[] { 154, 68, 153, 68, 152, 68, 151, 68, 150, 69, 149, 70, 148, 70, 148, 71, 147, 72, 146, 74, 145, 75, 144, 76, 144, 77, 143, 78, 143, 79, 142, 80, 142, 81, 142, 82, 142, 83, 142, 85, 142, 87, 142, 89, 142, 90, 142, 91, 142, 92, 142, 93, 142, 94, 142, 95, 142, 96, 142, 97, 142, 99, 142, 100, 141, 100, 140, 102, 139, 102, 138, 102, 138, 103, 137, 103, 136, 103, 135, 103, 134, 103, 133, 104, 132, 104, 131, 104 });
        addCurve(c, left, new int[] { 100, 51, 100, 52, 100, 53, 100, 54, 100, 55, 100, 56, 100, 58, 100, 59, 101, 61, 102, 63, 104, 63, 104, 65, 105, 66, 106, 66, 106, 67, 106, 68, 106, 70, 106, 71, 106, 73, 106, 74, 106, 75, 105, 76, 103, 77, 102, 79, 101, 81, 100, 82, 99, 84, 98, 86, 98, 87, 98, 88, 97, 88, 98, 88, 99, 88, 100, 89, 101, 90, 102, 90, 103, 90 });
        addCurve(c, left, new int[] { 64, 56, 64, 57, 64, 58, 65, 59, 66, 60, 68, 61, 71, 62, 73, 63, 75, 65, 77, 66, 78, 66, 79, 67, 81, 68, 81, 69, 82, 69, 82, 70, 82, 71, 82, 72, 82, 73, 82, 75, 82, 76, 81, 79, 81, 82, 80, 84, 79, 86, 79, 87, 78, 88, 78, 89, 77, 89, 76, 90, 76, 91, 76, 92, 76, 93, 76, 94, 76, 95 });
        addCurve(c, left, new int[] { 46, 72, 46, 73, 46, 74, 48, 75, 49, 77, 52, 79, 55, 79, 56, 81, 58, 82, 60, 83, 61, 84, 62, 85, 63, 86, 64, 87, 64, 88, 64, 90, 64, 91, 64, 92, 64, 93, 64, 96, 64, 97, 64, 99, 64, 101, 63, 102, 62, 104, 63, 104 });
        addCurve(c, left, new int[] { 22, 104, 22, 103, 23, 103, 24, 103, 26, 103, 27, 103, 29, 103, 30, 103, 31, 103, 32, 103, 33, 104, 33, 105, 33, 106, 33, 107, 33, 108, 33, 109, 33, 110, 33, 111, 33, 112, 33, 113, 33, 114, 33, 115, 33, 116, 34, 116, 35, 116, 37, 116, 38, 116, 39, 116, 40, 116, 42, 116, 43, 116, 44, 116, 45, 116, 47, 116, 48, 116, 49, 116, 50, 116, 51, 116, 52, 116, 53, 116, 54, 116, 55, 116, 56, 117, 57, 117 });
        addCurve(c, left, new int[] { 12, 142, 12, 141, 13, 140, 14, 139, 16, 138, 18, 137, 19, 137, 20, 136, 21, 136, 22, 135, 24, 134, 26, 134, 28, 134, 30, 134, 32, 134, 33, 134, 34, 134, 35, 134, 35, 135, 36, 136, 37, 137, 38, 138, 38, 139, 39, 140, 39, 141, 39, 142, 40, 143, 41, 143, 42, 143, 43, 143, 44, 143, 45, 143, 46, 143, 47, 143, 48, 143, 50, 143, 51, 143, 52, 143 });
        addCurve(c, left, new int[] { 53, 158, 52, 158, 51, 158, 50, 159, 49, 159, 47, 159, 45, 159, 43, 159, 42, 159, 41, 159, 40, 159, 39, 159, 38, 159, 38, 160, 36, 160, 35, 160, 34, 160, 34, 161, 32, 162, 31, 164, 31, 165, 31, 166, 31, 167, 30, 167, 29, 168, 28, 169, 27, 169, 26, 169, 23, 169, 21, 169, 19, 169, 18, 169, 17, 169 });
        addCurve(c, left, new int[] { 111, 197, 111, 198, 111, 199, 111, 200, 111, 201, 111, 203, 111, 204, 111, 205, 110, 206, 110, 207, 110, 208, 110, 209, 110, 210, 110, 212, 110, 215, 110, 216, 110, 217, 110, 218, 109, 219, 108, 219, 108, 220, 107, 220, 105, 221, 105, 223, 104, 223, 104, 224, 103, 225, 103, 226 });
        addCurve(c, left, new int[] { 147, 188, 147, 187, 148, 185, 149, 183, 150, 182, 151, 181, 154, 179, 154, 178, 155, 177, 156, 177, 158, 177, 158, 178, 158, 180, 158, 181, 158, 183, 158, 185, 158, 186, 158, 187 });
      }
      if (num >= 2) {
        addCurve(c, left, new int[] { 124, 200, 124, 201, 123, 201, 123, 202, 123, 203, 123, 204, 123, 205, 123, 206, 123, 207, 123, 208, 124, 209, 125, 210, 125, 211, 125, 212, 125, 213, 125, 214, 125, 215, 125, 216, 125, 218, 125, 219, 125, 220, 124, 220, 124, 221, 124, 223, 124, 224, 125, 225, 126, 226, 127, 226, 128, 227, 129, 227, 129, 228 });
        addCurve(c, left, new int[] { 162, 172, 162, 174, 162, 175, 163, 175, 164, 175, 165, 175, 166, 175, 167, 175, 169, 175, 170, 175, 171, 175, 172, 175, 173, 175, 173, 176, 174, 177, 175, 178, 175, 179, 177, 180, 178, 182 });
        addCurve(c, left, new int[] { 188, 129, 187, 129, 186, 129, 185, 129, 184, 129, 183, 129, 182, 129, 181, 129, 180, 129, 179, 130, 178, 131, 177, 131, 176, 131, 175, 131, 174, 131, 173, 131, 171, 131, 170, 131, 169, 131, 168, 131, 166, 131, 165, 131 });
        addCurve(c, left, new int[] { 168, 84, 168, 85, 168, 86, 168, 87, 168, 88, 168, 89, 168, 91, 167, 92, 167, 93, 166, 94, 166, 95, 165, 96, 164, 96, 163, 97, 162, 98, 161, 98, 158, 98, 157, 98, 156, 98, 155, 98 });
        addCurve(c, left, new int[] { 139, 57, 138, 59, 138, 60, 137, 60, 136, 61, 135, 61, 134, 61, 134, 62, 134, 63, 134, 64, 134, 65, 134, 66, 134, 67, 134, 69, 133, 70, 133, 71, 132, 72, 131, 72, 130, 72, 129, 72, 129, 73, 128, 73, 127, 73, 127, 74, 127, 75, 126, 75 });
        addCurve(c, left, new int[] { 85, 53, 85, 54, 85, 55, 85, 56, 84, 57, 84, 58, 84, 59, 84, 60, 84, 61, 85, 61, 86, 62, 86, 63, 87, 63, 88, 64, 88, 65, 88, 66, 88, 67, 88, 68, 88, 69, 88, 70, 88, 71 });
        addCurve(c, left, new int[] { 40, 76, 40, 77, 40, 78, 40, 79, 40, 80, 40, 81, 40, 82, 41, 82, 42, 82, 43, 82, 44, 82, 45, 82, 46, 82, 46, 85, 47, 85, 47, 86, 47, 87, 47, 88, 47, 89, 48, 89, 49, 89, 49, 90, 49, 91, 49, 92, 49, 93, 49, 94, 49, 95, 50, 95 });
        addCurve(c, left, new int[] { 30, 150, 29, 150, 29, 151, 28, 151, 27, 151, 26, 152, 25, 153, 24, 153, 23, 154, 22, 155, 21, 155, 20, 156, 19, 157, 18, 157, 18, 158, 17, 158 });
        addCurve(c, left, new int[] { 42, 188, 41, 188, 41, 189, 40, 190, 39, 190, 38, 192, 38, 193, 37, 195, 36, 197, 35, 198, 34, 199, 34, 200, 33, 200, 33, 201, 33, 202, 33, 201 });
        addCurve(c, left, new int[] { 83, 206, 82, 206, 82, 207, 82, 208, 81, 208, 81, 209, 80, 210, 80, 212, 80, 213, 80, 214, 79, 215, 79, 217, 79, 218, 79, 219, 79, 220, 79, 221, 79, 222, 79, 223, 79, 224, 79, 225 });
        addCurve(c, left, new int[] { 145, 208, 145, 209, 145, 210, 144, 211, 144, 212, 145, 212, 146, 212, 147, 212, 148, 212, 149, 213, 149, 216, 149, 217, 149, 218, 149, 220 });
      }
      if (num >= 1) {
        addCurve(c, left, new int[] { 164, 74, 163, 74, 162, 74, 161, 74, 160, 74, 160, 75, 160, 76, 159, 77, 159, 78, 159, 79, 159, 80 });
        addCurve(c, left, new int[] { 184, 107, 183, 107, 182, 107, 181, 107, 180, 107, 179, 107, 178, 107, 177, 108, 176, 108, 176, 109, 175, 109, 174, 109 });
        addCurve(c, left, new int[] { 188, 157, 187, 157, 186, 157, 185, 157, 184, 156, 183, 156, 182, 156, 181, 156, 180, 156, 179, 156, 178, 156, 177, 156 });
        addCurve(c, left, new int[] { 158, 190, 158, 191, 158, 192, 159, 192, 160, 193, 160, 194, 161, 194, 162, 194, 162, 195, 162, 197, 162, 198, 162, 199, 162, 200, 163, 200, 163, 201, 163, 202, 163, 204, 164, 205 });
        addCurve(c, left, new int[] { 101, 218, 101, 219, 101, 220, 101, 221, 101, 223, 101, 224, 101, 225, 101, 226, 102, 226, 102, 227, 102, 228, 103, 228, 103, 229, 103, 230, 103, 231, 103, 232, 103, 233 });
        addCurve(c, left, new int[] { 32, 182, 31, 182, 30, 182, 29, 182, 28, 182, 27, 182, 27, 183, 27, 184, 27, 185, 27, 186 });
        addCurve(c, left, new int[] { 19, 118, 20, 118, 21, 118, 22, 118, 23, 118, 24, 118, 24, 119, 24, 120, 24, 121, 25, 121, 26, 121 });
        addCurve(c, left, new int[] { 61, 61, 61, 62, 61, 63, 61, 64, 61, 65, 61, 66, 62, 66, 63, 66, 64, 66, 65, 66, 66, 66 });
        addCurve(c, left, new int[] { 121, 53, 120, 53, 119, 53, 118, 53, 117, 53, 117, 54, 117, 55, 117, 56, 117, 57, 117, 58 });
        addCurve(c, left, new int[] { 60, 206, 59, 206, 58, 207, 58, 208, 58, 209, 58, 210, 58, 211, 58, 212, 58, 213, 58, 215, 58, 216, 58, 217, 58, 218, 57, 218, 56, 218, 55, 219, 54, 219 });
      }
    }

    /// <summary>
    /// Selects the audiogram tool and lets the user pick the colour shown on its swatch.
    /// </summary>
    void eyeLashColor_Click(object sender, EventArgs e) {
      this.radioButtonAudioGram.Checked = true;
      if (System.Windows.Forms.DialogResult.OK.Equals(colorDialog1.ShowDialog(this))) {
        audioColor.BackColor = colorDialog1.Color;
      }
    }

    /// <summary>
    /// Maps a stored cell number to its swatch colour: 0 button3, 1 button5, 2 button7, anything
    /// else button6; a new brush is made on each call.
    /// </summary>
    Brush getBrush(int num) {
      switch (num) {
        case 0: return new SolidBrush(this.button3.BackColor);
        case 1: return new SolidBrush(this.button5.BackColor);
        case 2: return new SolidBrush(this.button7.BackColor);
        default: return new SolidBrush(this.button6.BackColor);
      }
    }

    /// <summary>
    /// Number stored into dotmatrix for the selected shade, with black (3) as the fallback. Paint
    /// skips cells holding 0, so choosing White in effect clears a grid cell to the panel's white.
    /// </summary>
    int getBrushNum() {
      if (this.radioButtonWhite.Checked) {
        return 0;
      } else if (this.radioButtonLightGray.Checked) {
        return 1;
      } else if (this.radioButtonGray.Checked) {
        return 2;
      } else return 3;
    }
    #region Handlers
    /// <summary>
    /// Returns template num for the given mode: indices 0 to 3 first try a replacement JPEG in the
    /// root folder, and any failure to load it falls back to the images embedded in this form's
    /// resources. Audio has its own images for 0, 1 and 11, index 10 builds a white 400x300 bitmap,
    /// and any other index returns the panel6 resource.
    /// </summary>
    public static Image getImage(int num, PicType ptype) {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(recPage_pic));
      switch (num) {
        case 0: {
            try {
              if (System.IO.File.Exists(normeto.libs.NORMETOAdmin.rootDir + "/recPic1.jpg"))
                return Image.FromFile(normeto.libs.NORMETOAdmin.rootDir + "/recPic1.jpg");
            } catch { }
            if (ptype == PicType.Audio) return (System.Drawing.Image)(resources.GetObject("panel10.BackgroundImage"));
            return (System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage"));
          }
        case 1: {
            try {
              if (System.IO.File.Exists(normeto.libs.NORMETOAdmin.rootDir + "/recPic2.jpg"))
                return Image.FromFile(normeto.libs.NORMETOAdmin.rootDir + "/recPic2.jpg");
            } catch { }
            if (ptype == PicType.Audio) return (System.Drawing.Image)(resources.GetObject("panel11.BackgroundImage"));
            return (System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage"));
          }
        case 2: {
            try {
              if (System.IO.File.Exists(normeto.libs.NORMETOAdmin.rootDir + "/recPic4.jpg"))
                return Image.FromFile(normeto.libs.NORMETOAdmin.rootDir + "/recPic4.jpg");
            } catch { }
            return (System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage"));
          }
        case 3: {//cornea
            try {
              if (System.IO.File.Exists(normeto.libs.NORMETOAdmin.rootDir + "/recPic3.jpg"))
                return Image.FromFile(normeto.libs.NORMETOAdmin.rootDir + "/recPic3.jpg");
            } catch { }
            return (System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage"));
          }
        case 9: return (System.Drawing.Image)(resources.GetObject("panel8.BackgroundImage"));//dot matrix
        case 10: {
            Bitmap b = new Bitmap(400, 300);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);
            g.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, 400, 304));
            return b;
          }
        case 11: {
            if (ptype == PicType.Audio) return global::normeto.audio.pic.Properties.Resources.ImpedGraph;
            return (System.Drawing.Image)(resources.GetObject("panel9.BackgroundImage"));
          }
        default: {
            return (System.Drawing.Image)(resources.GetObject("panel6.BackgroundImage"));
          }
      }
    }

    /// <summary>
    /// Swatch handler for the OD group; the swatch's colour becomes the iris colour of the
    /// unshifted eye.
    /// </summary>
    void leftEyeColor(object sender, EventArgs e) {
      Button b = (Button)sender;
      Color c = b.BackColor;
      setEyeColor(c, true);
    }

    /// <summary>
    /// Picking a line colour also selects the Line tool.
    /// </summary>
    void lineColor_Click(object sender, EventArgs e) {
      this.Line.Checked = true;
      if (System.Windows.Forms.DialogResult.OK.Equals(this.colorDialog1.ShowDialog(this))) {
        this.lineColor.BackColor = this.colorDialog1.Color;
      }
    }

    /// <summary>
    /// Toggles between the normal window and an enlarged 848x720 one; the label text "-" marks the
    /// enlarged state, which other code checks. panel1 comes to the front so it covers the
    /// overlapping picture box.
    /// </summary>
    void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      panel1.BringToFront();
      if (this.linkLabel1.Text.Equals("+")) {
        this.linkLabel1.Text = "-";
        this.Size = new Size(848, 720);
      } else {
        this.linkLabel1.Text = "+";
        this.Size = new Size(600, 488);
      }
    }

    /// <summary>
    /// Flips the menu check and saves the inverse to the ini file, matching how the constructor
    /// reads it.
    /// </summary>
    void miImportXml_Click(object sender, EventArgs e) {
      MenuItem b = this.miImportXml;
      b.Checked = !b.Checked;
      normeto.libs.NORMETOAdmin.setBoolIniValue("Import_RecPic_XML", !this.miImportXml.Checked);
    }

    void miDeleteFiles_Click(object sender, EventArgs e) {
      MenuItem b = this.miDeleteFiles;
      b.Checked = !b.Checked;
      normeto.libs.NORMETOAdmin.setBoolIniValue("Delete_RecPic", !this.miDeleteFiles.Checked);
    }

    /// <summary>
    /// Opens the stored or new picture in the external editor after checking that .NET Framework
    /// 3.5 is installed.
    /// </summary>
    void miExternalEditor_Click(object sender, EventArgs e) {
      if (!Callaren.CNIImageEdit.IsDotNet35Installed()) {
        MessageBox.Show("Crystal External Editor requires that Microsoft .Net framework v3.5 be installed, but it was not found on this machine.");
        return;
      }

      // In view mode the selected stored image is edited, stored again as another record and
      // appended; the list then selects the last item to show it.
      if (this.comboBox1.Visible) {
        normeto.libs.File cf = this.comboBox1.SelectedItem as normeto.libs.File;
        
        if (cf != null) {
          Callaren.CNIImageEdit.LauchEditor(cf);
          this.admin.createMedRecImage(cf);
          this.comboBox1.Items.Add(cf);
        }

      } else {
        // In edit mode a new record titled with the date is created, edited, stored, passed to the
        // target box if it has data, and the form closes.
        DateTime? date = DateTime.Now;
        normeto.libs.File cf = new normeto.libs.File(0, 0, this.acctid, 0, NORMETOAdmin.displayDate(date) + " - External Editor", NORMETOAdmin.displayDate(date) + " - External Editor", date, String.Empty, 0, null);
        Callaren.CNIImageEdit.LauchEditor(cf);
        admin.createMedRecImage(cf);
        if (pb != null && cf.data != null) {
          MemoryStream m = new MemoryStream(cf.data);
          if (m != null) {
            this.pb.Image = this.resizeImage(System.Drawing.Image.FromStream(m), this.pb.Size);
            pb.setImg(cf.fid, cf.table);
            this.pb.Text = cf.fid.ToString();
          }
        }
        this.Close();
        return;
      }
      
      this.comboBox1.SelectedIndex = this.comboBox1.Items.Count - 1;
    }

    /// <summary>
    /// Prints through the admin-selected printer, with a preview when configured; if no settings
    /// come back, nothing is printed.
    /// </summary>
    void miPrint_Click(object sender, EventArgs e) {
      try {
        System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
        pd.DocumentName = "GarteLix";
        pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printPage);

        System.Drawing.Printing.PrinterSettings ps = admin.getPrinterSettings(admin.getSelectPrint());
        if (ps != null) {
          pd.PrinterSettings = ps;
          pd.DefaultPageSettings = ps.DefaultPageSettings;
          if (admin.getPrintPreview()) {
            PrintPreviewDialog printPreview = new PrintPreviewDialog();
            printPreview.Document = pd;
            printPreview.FormBorderStyle = FormBorderStyle.Fixed3D;
            printPreview.AutoScale = true;
            printPreview.Size = new Size(800, 600);
            printPreview.ShowDialog();
          } else {
            pd.Print();
          }
        }
      } catch (System.Drawing.Printing.InvalidPrinterException) {
        Utilities.showInvalidPrinterMessageBox();
      } catch (SystemException) {
        MessageBox.Show("Error sending information to Printer.", "Print Failure", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Saves the folder under the "recPic" key that the Upload (External App) template reads.
    /// </summary>
    void miChangeDir_Click(object sender, EventArgs e) {
      System.Windows.Forms.FolderBrowserDialog fbd = new FolderBrowserDialog();
      fbd.Description = "Folder containing images";
      String s = normeto.libs.NORMETOAdmin.getIniValue("recPic");
      if (s != null) {
        fbd.SelectedPath = s;
      }
      fbd.ShowNewFolderButton = true;
      if (fbd.ShowDialog().Equals(DialogResult.OK)) {
        normeto.libs.NORMETOAdmin.setIniValue("recPic", fbd.SelectedPath, true);
      }
    }

    /// <summary>
    /// Attached only between mouse down and mouse up. Shape tools just move the preview end point;
    /// stroke tools add every move to the point list.
    /// </summary>
    void mouseMove(object sender, MouseEventArgs e) {
      System.Drawing.Point p3 = new Point(e.X, e.Y);
      if (Line.Checked || radioButtonAudioGram.Checked || Circle.Checked || SolidCircle.Checked) p2 = p3;
      else if (points != null) {
        points.Add(p3);
      }

      panel1.Invalidate();
    }

    /// <summary>
    /// Commits the dragged shape, stored as p1 plus the vector to p2, which can be negative, but
    /// only if the mouse moved. A stroke needs at least two points. The drag handlers are then
    /// detached.
    /// </summary>
    void mouseUp(object sender, MouseEventArgs e) {
      if (Line.Checked || Circle.Checked || SolidCircle.Checked) {
        if (!p2.Equals(Point.Empty)) {
          if (Line.Checked) {
            this.poc.Add(new Line(p1, new Size(p2.X - p1.X, p2.Y - p1.Y), lineColor.BackColor));
          } else if (Circle.Checked) {
            this.poc.Add(new Circle(p1, new Size(p2.X - p1.X, p2.Y - p1.Y), circleColor.BackColor));
          } else if (SolidCircle.Checked) {
            this.poc.Add(new SolidCircle(p1, new Size(p2.X - p1.X, p2.Y - p1.Y), fillColor.BackColor));
          }
          // Clearing p2 ends the live preview in paint.
          p2 = Point.Empty;
        }
      } else {
        if (points != null && points.Count > 1) {
          Point[] pa = points.ToArray();
          if (Spot.Checked) {
            this.poc.Add(new Spot(pa, this.spotColor.BackColor));
          } else if (FreeHand.Checked) {
            this.poc.Add(new FreeHand(pa, this.PenColor.BackColor));
          }
          points = null;
        }
      }
      this.panel1.MouseMove -= new MouseEventHandler(this.mouseMove);
      this.panel1.MouseUp -= new MouseEventHandler(this.mouseUp);

      this.panel1.Invalidate();
    }

    /// <summary>
    /// Overlays are drawn only while editing or importing a previous image; a stored image on view
    /// shows just its background, whose bytes came from a panel capture at save time.
    /// </summary>
    void paint(Graphics g) {
      if (!comboBox1.Visible || importPrevChk) {
        //if comboBox1.Visible is true, than there are files avaliable and a file is selected.
        if (radioButtonExternal.Checked) {
          if (chkEyeLids.Checked) {
            g.DrawImage(this.panel4.BackgroundImage, 0, 0);
          } else {
            // Two 180-px eye outlines whose left edges are 197 px apart, the same shift addCurve
            // applies for the right eye.
            g.DrawEllipse(System.Drawing.Pens.Black, 210, 55, 180, 180);
            g.DrawEllipse(System.Drawing.Pens.Black, 13, 55, 180, 180);
            for (int count = 0; count < blood.Count; count++) blood[count].draw(g);
          }

          // Default brown irises with black pupils are added when no eye colour has been chosen.
          if (eye_color.Count == 0) {
            eye_color.Add(new Ellipse(new Point(61, 104), new Size(80, 80), Color.Sienna, true));
            eye_color.Add(new Ellipse(new Point(89, 131), new Size(25, 25), Color.Black, false));

            eye_color.Add(new Ellipse(new Point(258, 104), new Size(80, 80), Color.Sienna, true));
            eye_color.Add(new Ellipse(new Point(286, 131), new Size(25, 25), Color.Black, false));
          }
          for (int count = 0; count < eye_color.Count; count++) {
            eye_color[count].draw(g);
          }

        } else {
          if (radioButtonDotMatrix.Checked) {
            // Cells are numbered down each column: column (i-1)/4, row (i-1)%4, each 100x75.
            // Example: i = 6 gives column 1, row 1, a rectangle at (100,75).
            for (int i = 1; i < dotmatrix.Length; i++) {
              if (dotmatrix[i] != 0) {
                g.FillRectangle(getBrush(dotmatrix[i]), new Rectangle((i - 1) / 4 * 100, ((i - 1) % 4) * 75, 100, 75));
              }
            }
            // Grid lines are drawn after the cells so they stay on top, then the centre circle
            // last.
            g.FillRectangle(Brushes.Black, 98, 0, 5, 300);
            g.FillRectangle(Brushes.Black, 198, 0, 5, 300);
            g.FillRectangle(Brushes.Black, 298, 0, 5, 300);
            g.FillRectangle(Brushes.Black, 0, 73, 400, 5);
            g.FillRectangle(Brushes.Black, 0, 148, 400, 5);
            g.FillRectangle(Brushes.Black, 0, 223, 400, 5);

            if (dotmatrix[0] != 0) {
              g.FillEllipse(getBrush(dotmatrix[0]), new Rectangle(175, 125, 50, 50));
            } else {
              g.FillEllipse(Brushes.White, new Rectangle(175, 125, 50, 50));
            }
            g.DrawEllipse(Pens.Black, new Rectangle(175, 125, 50, 50));
            // Dot matrix mode draws nothing else, so annotations and previews are skipped.
            return;
          }
          if (radioButtonInternal.Checked) {
            for (int count = 0; count < cdratio.Count; count++) {
              cdratio[count].draw(g);
            }
          }
        }

        // Committed annotations first, then the audiogram line in progress, then the live shape
        // and stroke previews on top.
        for (int count = 0; count < poc.Count; count++) {
          poc[count].draw(g);
        }
        if (radioButtonAudioGram.Checked) {
          if (currentAudio != null) currentAudio.draw(g);
        }

        if (!p2.Equals(Point.Empty)) {
          if (Line.Checked) {
            g.DrawLine(new Pen(this.lineColor.BackColor), p1, p2);
          } else if (Circle.Checked) {
            // The circle is centred on p1 with radius |p2 - p1|. Example: p1 (100,100) and p2
            // (130,140) give radius 50, an ellipse at (50,50) sized 100x100.
            int x = p2.X - p1.X;
            int y = p2.Y - p1.Y;
            int dist = (int)Math.Sqrt(x * x + y * y);
            g.DrawEllipse(new Pen(circleColor.BackColor), p1.X - dist, p1.Y - dist, 2 * dist, 2 * dist);
          } else if (SolidCircle.Checked) {
            // A gradient between two equal colours paints a solid fill.
            Brush bs = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(1, 1), fillColor.BackColor, fillColor.BackColor);
            int x = p2.X - p1.X;
            int y = p2.Y - p1.Y;
            int dist = (int)Math.Sqrt(x * x + y * y);
            g.FillEllipse(bs, p1.X - dist, p1.Y - dist, 2 * dist, 2 * dist);
          }
        }
        if (this.points != null) {
          Point[] pa = points.ToArray();
          if (pa.Length > 1) {
            if (Spot.Checked) {
              Brush tb = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent80, this.spotColor.BackColor, Color.Transparent);
              g.FillPolygon(tb, pa, System.Drawing.Drawing2D.FillMode.Winding);
            } else if (FreeHand.Checked) {
              g.DrawCurve(new Pen(this.PenColor.BackColor), pa);
            }
          }
        }
      }
    }

    /// <summary>
    /// Routes a press on panel1 by the active mode: dot matrix cell, audiogram point, tympanogram
    /// value, or the start of a drawing tool.
    /// </summary>
    void panel1_MouseDown(object sender, MouseEventArgs e) {
      p1 = new Point(e.X, e.Y);

      if (radioButtonDotMatrix.Checked) {
        // Only clicks inside the 400x300 grid count. The centre circle (radius 50 around 200,150)
        // wins over the cell under it; otherwise the cell is column*4 + row + 1, e.g. (150,100)
        // gives column 1, row 1, index 6, the cell paint draws at (100,75).
        if (p1.Y < 300 && p1.X < 400) {
          int x = 200 - p1.X;
          int y = 150 - p1.Y;
          if (Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2)) < 50) {
            dotmatrix[0] = getBrushNum();
          } else {
            int x2 = p1.X / 100;
            int y2 = p1.Y / 75;
            dotmatrix[x2 * 4 + y2 + 1] = getBrushNum();
          }
          panel1.Invalidate();
        }
      } else if (radioButtonAudioGram.Checked) {
        // The line is created lazily with the current ear's colour and symbol, and each click adds
        // the snapped grid point, not the raw click; with no snap point the click is ignored.
        if (currentAudio == null) {
          currentAudio = new AudioLine(null, getAudioColor(), getAudioSymbol());
        }

        if (lineMarker != Point.Empty) {
          currentAudio.addPoint(new Point(lineMarker.X, lineMarker.Y));
          panel1.Invalidate();
        }
      } else if (radioTympano.Checked && radioAudio.Checked) {
        panel1.Visible = false;
        double ratio_height = panel1.Height / 268f;
        // Height: value = (205 - designY) / 54, kept in tenths. Example: design y 151 gives 1.0,
        // stored as 10.
        int nY = (int)(p1.Y / ratio_height);
        double n = (nY + -205) / -54f;
        int num = (int)(n * 10);
        double ratio_width = panel1.Width / 400f;
        int nX = (int)(p1.X / ratio_width);
        // Pressure: (designX - 70) * 120 / 53 - 400 in integer math, cut to a multiple of 10 and
        // clamped to [-400, 200]; design x 70 maps to -400, 123 to -280, and 335 to 200.
        int nX2 = (nX - 70) * 120 / 53 - 400;
        nX2 = nX2 / 10 * 10;
        if (nX2 < -400) nX2 = -400;
        else if (nX2 > 200) nX2 = 200;
        if (e.Button == System.Windows.Forms.MouseButtons.Right) {
          // A height is applied only when strictly inside the up-down's range, but the pressure is
          // always applied, and a nonzero pressure turns on that ear's Type C box through its
          // handler.
          if (num > decimal.ToDouble(numericUpDown1.Minimum * 10) && num < decimal.ToDouble(numericUpDown1.Maximum * 10)) numericUpDown1.Value = (decimal)(num / 10f);//this is the boundy of the graph.
          numericUpDown3.Value = nX2;
        } else {
          if (num > decimal.ToDouble(numericUpDown2.Minimum * 10) && num < decimal.ToDouble(numericUpDown2.Maximum * 10)) numericUpDown2.Value = (decimal)(num / 10f);
          numericUpDown4.Value = nX2;
        }
        panel1.Visible = true;
      } else {
        // Shape tools reset the preview, Alpha arms a one-shot text box placement on mouse up, and
        // other tools start a new stroke at p1. Each handler is removed before it is added so
        // exactly one subscription exists.
        if (Line.Checked || Circle.Checked || SolidCircle.Checked) {
          p2 = Point.Empty;
        } else if (Alpha.Checked) {
          panel1.MouseUp -= new MouseEventHandler(this.tb_place);
          panel1.MouseUp += new MouseEventHandler(this.tb_place);
        } else {
          points = new System.Collections.Generic.List<Point>();
          points.Add(p1);
        }
        this.panel1.MouseMove -= new MouseEventHandler(this.mouseMove);
        this.panel1.MouseUp -= new MouseEventHandler(this.mouseUp);
        this.panel1.MouseMove += new MouseEventHandler(this.mouseMove);
        this.panel1.MouseUp += new MouseEventHandler(this.mouseUp);
      }
    }

    /// <summary>
    /// After the normal paint, draws the audiogram crosshair and symbol at the snapped point in
    /// audio mode, but only while editing, since groupBox1 is enabled only then.
    /// </summary>
    void panel1_Paint(object sender, PaintEventArgs e) {
      this.paint(e.Graphics);
      
      if (radioAudio.Checked && !lineMarker.IsEmpty && groupBox1.Enabled) {//show the X's and O's lines
        Font f = AudioLine.getAudioFont(e.Graphics.ClipBounds.Width);
        // The pen is 3 px thick once the audio font is larger than 10.
        System.Drawing.Pen p = new System.Drawing.Pen(this.getAudioColor(), f.Size > 10 ? 3 : 1);
        StringFormat sf = new StringFormat();
        sf.Alignment = StringAlignment.Center;
        sf.LineAlignment = StringAlignment.Center;
        sf.Trimming = StringTrimming.None;
        float ratio_width = panel1.Width / 400f;
        float ratio_height = panel1.Height / 268f;

        if (radioButtonBoth.Checked || radioButtonInternal.Checked) {
          e.Graphics.DrawLine(p, new Point((int)(this.audiocolumns[0] * ratio_width), lineMarker.Y), new Point((int)(this.audiocolumns[this.audiocolumns.Length - 1] * ratio_width), lineMarker.Y));
          e.Graphics.DrawLine(p, new Point(lineMarker.X, (int)(this.audiorows[0] * ratio_height)), new Point(lineMarker.X, (int)(this.audiorows[this.audiorows.Length - 1] * ratio_height)));

          e.Graphics.DrawString(getAudioSymbol(), f, new SolidBrush(getAudioColor()), lineMarker.X, lineMarker.Y, sf);
          
        }
      }

      // Tympanogram: for each ear, with neither Type B nor C checked a nonzero value gives a
      // peaked parabola and a label; otherwise the Type B or Type C curve is drawn. numericUpDown1
      // and chkBRT/chkCRT feed the "L Ear" side, numericUpDown2 and chkBLT/chkCLT the "R Ear"
      // side.
      if (radioAudio.Checked && radioButtonAmsler.Checked) {
        Font f = radioButtonBoth.Font;
        StringFormat sf = new StringFormat();
        float ratio_width = panel1.Width / 400f;
        float ratio_height = panel1.Height / 268f;

        if (!chkBRT.Checked && !chkCRT.Checked) {
          if (numericUpDown1.Value != 0) {
            // The peak height is 200 - 54 * value in design units, so 1.0 gives 146 and the 3.5
            // maximum gives 11.
            Point pt = new Point(250, (int)(200 - 54 * numericUpDown1.Value));
            e.Graphics.DrawString(numericUpDown1.Value.ToString() + " L Ear", f, Brushes.Blue, (Point)new Point((int)(pt.X * ratio_width), (int)(pt.Y * ratio_height)));
            this.drawParbola(pt, e.Graphics, Color.Blue);
          }
        } else if (chkBRT.Checked) {
          drawTypeB(false, e.Graphics);
        } else {
          drawTypeC(false, e.Graphics);
        }
        // The right-ear label is measured so it can end at x = 250 while the left-ear label starts
        // there.
        String s = numericUpDown2.Value.ToString() + " R Ear";
        SizeF sf2 = e.Graphics.MeasureString(s, f);


        if (!chkBLT.Checked && !chkCLT.Checked) {
          if (numericUpDown2.Value != 0) {
            Point pt = new Point(250, (int)(200 - 54 * numericUpDown2.Value));
            Point da = new Point((int)(pt.X * ratio_width - sf2.Width), (int)(pt.Y * ratio_height));
            e.Graphics.DrawString(s, f, Brushes.Red, (Point)da);
            this.drawParbola(pt, e.Graphics, Color.Red);
          }
        } else if (chkBLT.Checked) {
          drawTypeB(true, e.Graphics);
        } else {
          drawTypeC(true, e.Graphics);
        }

      }
    }
    /// <summary>
    /// Type B curve from x 67 to 336 (range 269): y = shiftY + (200 - shiftY) * (x/range)^8, so it
    /// stays almost level and drops to the 200 baseline only near the right end. Example: value 1.0
    /// gives shiftY 146, about 0.2 units of drop halfway and 54 at the end.
    /// </summary>
    void drawTypeB(bool right, Graphics g) {
      int shiftX = 67;
      int shiftY = 0;
      Color color = Color.Black;
      string str = "Type B";

      if (right) {
        shiftY = (int)(numericUpDown2.Value * -54 + 200);
        color = Color.Red;
        str += " R Ear";
      } else {
        shiftY = (int)(numericUpDown1.Value * -54 + 200);
        color = Color.Blue;
        str += " L Ear";
      }
      int shiftX2 = 336;
      int shiftY2 = 200;
      Bitmap bmp = new Bitmap(2, 2);
      bmp.SetPixel(0, 0, color);
      bmp.SetPixel(0, 1, color);
      bmp.SetPixel(1, 0, color);
      bmp.SetPixel(1, 1, color);
      float ratio_width = panel1.Width / 400f;
      float ratio_height = panel1.Height / 268f;

      int range = (shiftX2 - shiftX);

      g.DrawString(str, this.radioButtonInternal.Font, new SolidBrush(color), (Point)new Point(shiftX + 10, shiftY - (right ? 17 : 0)));
      for (double x = 0; x < range; x += 0.1) {
        double x2 = x;
        double y = ((shiftY2 - shiftY) * Math.Pow((x2 / range), 8));
        g.DrawImageUnscaled(bmp, (int)((shiftX + x2) * ratio_width), (int)((shiftY + y) * ratio_height));
      }
    }

    /// <summary>
    /// Type C: two quadratic halves meeting at midPointX, at the height set by the value. The left
    /// half falls back to 190 at x 67 and the right half to 200 at x 340.
    /// </summary>
    void drawTypeC(bool right, Graphics g) {
      double x2;
      double y;
      int shiftX = 67;
      int shiftY1 = 190;
      int shiftX2 = 340;
      int shiftY = 200;
      int midPointX = 131;
      int shiftY3 = 0;
      Color color = Color.Black;
      string str = "Type C";

      if (right) {
        shiftY3 = (int)(numericUpDown2.Value * -54 + 200);
        // The pressure maps to x: (pressure + 400) * 265 / 600 + 70, truncated, so -400 gives 70,
        // -100 gives 202, and 200 gives 335.
        midPointX = (int)((numericUpDown4.Value + 400) * 265 / 600) + 70;
        color = Color.Red;
        str += " R Ear";
      } else {
        shiftY3 = (int)(numericUpDown1.Value * -54 + 200);
        midPointX = (int)((numericUpDown3.Value + 400) * 265 / 600) + 70;
        color = Color.Blue;
        str += " L Ear";
      }
      Bitmap bmp = new Bitmap(2, 2);
      bmp.SetPixel(0, 0, color);
      bmp.SetPixel(0, 1, color);
      bmp.SetPixel(1, 0, color);
      bmp.SetPixel(1, 1, color);
      float ratio_width = panel1.Width / 400f;
      float ratio_height = panel1.Height / 268f;

      int range = (midPointX - shiftX);

      g.DrawString(str, this.radioButtonInternal.Font, new SolidBrush(color), (Point)new Point((int)((midPointX - (right ? 50 : -10)) * ratio_width), (int)(shiftY3 * ratio_height)));
      for (double x = 0; x < range; x += 0.1) {
        x2 = x;
        y = ((shiftY3 - shiftY1) * Math.Pow(((range - x2) / range), 2));
        g.DrawImageUnscaled(bmp, (int)((midPointX - x2) * ratio_width), (int)((shiftY1 + y) * ratio_height));
      }
      int range2 = (shiftX2 - midPointX);
      for (double x = 0; x < range2; x += 0.1) {
        x2 = x;
        y = ((shiftY3 - shiftY) * Math.Pow(((range2 - x2) / range2), 2));
        g.DrawImageUnscaled(bmp, (int)((midPointX + x2) * ratio_width), (int)((shiftY + y) * ratio_height));
      }
    }

    /// <summary>
    /// Picking a pen colour also selects the Pen tool.
    /// </summary>
    void penColor_Click(object sender, EventArgs e) {
      this.FreeHand.Checked = true;
      if (System.Windows.Forms.DialogResult.OK.Equals(colorDialog1.ShowDialog(this))) {
        this.PenColor.BackColor = colorDialog1.Color;
      }
    }

    
    /// <summary>
    /// One printed page: the practice header, the patient name with the list text (the view is
    /// logged as a print), the background image at (80,175), and the notes 30 units below the
    /// image.
    /// </summary>
    public virtual void printPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
      Graphics g = e.Graphics;
      printHeader(g, admin.getInvoiceView(admin.locid), admin.getCompLogo(admin.locid));
      AuditLog_RecordAction.AddWrapper mylog = null;
      String name = admin.getPatientName(acctid, out mylog);
      AuditLog_RecordAction.convertAndAdd2(mylog, NORMETOAdmin.DataActionType.Print, "Printing", "to page");

      g.DrawString(name + "        Image: " + comboBox1.Text, new Font(FontFamily.GenericSansSerif, 12), Brushes.Black, (float)40, 145);

      Image i = this.panel1.BackgroundImage;
      g.DrawImage(i, 80, 175);
      g.DrawString(this.textBox1.Text, new Font(FontFamily.GenericSansSerif, 10), Brushes.Black, (float)50, (float)(i.Height + 205));
    }

    /// <summary>
    /// Fonts from the invoice view replace the default ones where set; the logo is drawn into a
    /// 260x100 box when enabled and non-empty, and bytes that do not decode are skipped.
    /// </summary>
    public static void printHeader(Graphics g, Invoice_View iv, byte[] logo) {
      Font left = new Font(FontFamily.GenericSansSerif, 10);
      Font right = new Font(FontFamily.GenericSansSerif, 10);
      if (iv.fonts != null) {
        if (iv.fonts[0] != null) left = iv.fonts[0];
        if (iv.fonts[1] != null) right = iv.fonts[1];
      }
      g.DrawString(iv.left_box, left, Brushes.Black, (float)40, (float)40, new StringFormat());
      g.DrawString(iv.right_box, right, Brushes.Black, (float)550, (float)40, new StringFormat());

      try {
        if (iv.show_logo && logo != null && logo.Length != 0) g.DrawImage(Image.FromStream(new MemoryStream(logo)), (float)275, (float)40, (float)260, (float)100);
      } catch (SystemException) {
        // Will occur if the logo is not an image
      }
    }
    #region ChangedChecked
    /// <summary>
    /// External clears annotations and the background because the eyes are drawn by paint;
    /// unchecking resets the blood sliders, the eyelids option, the eye colours and the blood. Both
    /// eye groups and the eyelids box show only while it is checked.
    /// </summary>
    void radioButtonExternal_CheckedChanged(object sender, EventArgs e) {
      if (this.radioButtonExternal.Checked) {
        poc.Clear();
        this.panel1.BackgroundImage = null;
      } else {
        // Setting Value in code raises no Scroll event, so blood is cleared explicitly below
        // rather than through drawBlood.
        this.trackBar1.Value = 0;
        this.trackBar2.Value = 0;
        this.chkEyeLids.Checked = false;
        this.eye_color.Clear();
        this.blood.Clear();
      }

      this.groupBox2.Visible = this.radioButtonExternal.Checked;
      this.groupBox3.Visible = this.radioButtonExternal.Checked;
      this.chkEyeLids.Visible = this.radioButtonExternal.Checked;
    }

    /// <summary>
    /// Blank leaves no background, so the panel's white back colour shows through.
    /// </summary>
    void radioButtonBlank_CheckedChanged(object sender, EventArgs e) {
      if (this.radioButtonBlank.Checked) {
        poc.Clear();
        blood.Clear();
        eye_color.Clear();
        cdratio.Clear();
        this.panel1.BackgroundImage = null;
      }
    }

    /// <summary>
    /// Clears every overlay and loads template 0 for the current mode. In audio mode the audiogram
    /// tool is shown only for the two audiogram templates, and it is selected for this one.
    /// </summary>
    void radioButtonBoth_CheckedChanged(object sender, EventArgs e) {
      if (this.radioButtonBoth.Checked) {
        poc.Clear();
        blood.Clear();
        eye_color.Clear();
        cdratio.Clear();
        this.panel1.BackgroundImage = getImage(0, radioAudio.Checked ? PicType.Audio : PicType.Opto);
      }
      if (radioAudio.Checked) {
        radioButtonAudioGram.Visible = radioButtonInternal.Checked || radioButtonBoth.Checked;
        if (!radioButtonInternal.Checked && !radioButtonBoth.Checked)
          radioButtonAudioGram.Checked = false;
        else if (radioButtonBoth.Checked) radioButtonAudioGram.Checked = true;
        groupBox4.Height = radioButtonBoth.Checked ? 155 : 169;
      }
    }
    #endregion
    /// <summary>
    /// Internal clears the other overlays but keeps cdratio while checked and clears it when left;
    /// in optometry mode it shows both ratio groups.
    /// </summary>
    void radioButtonInternal_CheckedChanged(object sender, EventArgs e) {
      if (this.radioButtonInternal.Checked) {
        poc.Clear();
        blood.Clear();
        eye_color.Clear();
        this.panel1.BackgroundImage = getImage(1, radioAudio.Checked ? PicType.Audio : PicType.Opto);
      } else cdratio.Clear();
      
      if (radioAudio.Checked) {
        radioButtonAudioGram.Visible = radioButtonInternal.Checked || radioButtonBoth.Checked;
        if (!radioButtonAudioGram.Visible)
          radioButtonAudioGram.Checked = false;
        else if (radioButtonInternal.Checked) radioButtonAudioGram.Checked = true;
        groupBox4.Height = radioButtonBoth.Checked ? 155 : 169;
      } else {
        groupBox6.Visible = radioButtonInternal.Checked;
        groupBox7.Visible = radioButtonInternal.Checked;
      }
    }

    /// <summary>
    /// The webcam dialog runs modally on its own STA thread; its callback saveWebCam copies the
    /// captured frame into the background.
    /// </summary>
    void radioButtonWebCam_CheckedChanged(object sender, EventArgs e) {
      if (this.radioButtonWebCam.Checked) {
        this.pictureBox1.Visible = true;
        this.pictureBox1.BringToFront();

        System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(runWebCam));
        t.SetApartmentState(System.Threading.ApartmentState.STA);
        t.Start();
      } else {
        this.pictureBox1.Visible = false;
      }
    }

    /// <summary>
    /// Cancelling the dialog returns early and leaves the current background; newestimage is
    /// recorded only after the image decodes.
    /// </summary>
    void radioButtonUpload_CheckedChanged(object sender, EventArgs e) {
      if (this.radioButtonUpload.Checked) {
        OpenFileDialog ofd = new OpenFileDialog();
        ofd.Filter = "All Images (*.jpg,*.jpeg,*.gif,*.bmp,*.png)|*.jpg;*.jpeg;*.gif;*.bmp;*.png|JPEG Images (*.jpg,*.jpeg)|*.jpg;*.jpeg|Gif Images (*.gif)|*.gif|Bitmaps (*.bmp)|*.bmp|PNG (*.png)|*.png|All Files (*.*)|*.*";
        ofd.FilterIndex = 1;
        if (!(DialogResult.OK.Equals(ofd.ShowDialog()))) return;//exit without doing anything.
        uploadFile = ofd.FileName;
        try {
          using (MemoryStream stream = new MemoryStream(normeto.libs.File.getBytesFromFile(uploadFile, true))) {
            this.setImage(Image.FromStream(stream));
          }
          newestimage = uploadFile;
        } catch (SystemException system_exception) {
          MessageBox.Show("This image is not a valid format.", "Not a valid Image");
          System.Diagnostics.Debug.WriteLine(system_exception.ToString());
          panel1.BackgroundImage = null;
        }
      } else {
        this.panel1.BackgroundImage = null;
      }
      panel1.Invalidate();
    }

    /// <summary>
    /// Cornea clears the overlays and loads template 3.
    /// </summary>
    void radioButtonCornea_CheckedChanged(object sender, EventArgs e) {
      if (this.radioButtonCornea.Checked) {
        poc.Clear();
        this.blood.Clear();
        this.eye_color.Clear();

        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(recPage_pic));
        this.panel1.BackgroundImage = getImage(3, radioAudio.Checked ? PicType.Audio : PicType.Opto);
        panel1.Invalidate();
      }
    }

    /// <summary>
    /// Loads the newest image, by creation time, from the "recPic" folder. Paths are lowercased
    /// before the extension test. The folder dialog opens when no folder is set.
    /// </summary>
    void radioButtonUploadExternal_CheckedChanged(object sender, EventArgs e) {
      if (this.radioButtonUploadExternal.Checked) {
        string dir = normeto.libs.NORMETOAdmin.getIniValue("recPic");

        if (dir == null) {
          miChangeDir_Click(null, null);
        }

        poc.Clear();
        this.blood.Clear();
        this.eye_color.Clear();

        if (dir != null && Directory.Exists(dir)) {
          string[] files = Directory.GetFiles(dir);
          newestimage = null;
          DateTime newestdate = DateTime.MinValue;
          for (int i = 0; i < files.Length; i++) {
            files[i] = files[i].ToLower();

            if ((files[i].EndsWith(".jpeg") ||
                  files[i].EndsWith(".jpg") ||
                  files[i].EndsWith(".bmp") ||
                  files[i].EndsWith(".gif") ||
                  files[i].EndsWith(".png")) &&
                  System.IO.File.GetCreationTime(files[i]).CompareTo(newestdate) > 0) {
              newestdate = System.IO.File.GetCreationTime(files[i]);
              newestimage = files[i];
            }
          }

          if (newestimage != null) {
            try {
              using (MemoryStream stream = new MemoryStream(normeto.libs.File.getBytesFromFile(newestimage, true))) {
                setImage(Image.FromStream(stream));
                panel1.Invalidate();
              }
              newestxml = null;
              // With import on, a text file with the same base name (.xml first, else .txt) fills
              // the notes; read errors are only written to debug output.
              if (miImportXml.Checked) {
                newestxml = newestimage.Substring(0, newestimage.LastIndexOf('.')) + ".xml";
                if (!System.IO.File.Exists(newestxml))
                  newestxml = newestimage.Substring(0, newestimage.LastIndexOf('.')) + ".txt";
                if (System.IO.File.Exists(newestxml)) {
                  try {
                    using (StreamReader reader = new StreamReader(newestxml)) {
                      this.textBox1.Text = reader.ReadToEnd();
                      reader.Close();
                    }
                  } catch (SystemException syst_except) {
                    System.Diagnostics.Debug.WriteLine(syst_except.ToString());
                  }
                }
              }
            } catch (SystemException syst_except) {
              System.Diagnostics.Debug.WriteLine(syst_except.ToString());
            }
          } else {
            System.Windows.Forms.MessageBox.Show("No image found.", "No image found");
          }
        }
      } else {
        newestxml = null;
        newestimage = null;
      }
    }

    /// <summary>
    /// Each entry into dot matrix starts with 17 zeroed cells; the tool groups swap so the shade
    /// picker replaces the drawing tools.
    /// </summary>
    void radioButDotMatrix_CheckedChanged(object sender, EventArgs e) {
      if (this.radioButtonDotMatrix.Checked) {
        poc.Clear();
        dotmatrix = new int[17];
        this.panel1.BackgroundImage = null;
      } else {
        dotmatrix = null;
      }
      this.groupBox4.Visible = !this.radioButtonDotMatrix.Checked;
      this.groupBox5.Visible = this.radioButtonDotMatrix.Checked;
      panel1.Invalidate();
    }
    #endregion

    public Image resizeImage(System.Drawing.Image im, Size s) {
      return Utilities.resizeImage(im, s);
    }

    /// <summary>
    /// Swatch handler for the OS group; colours the eye shifted to the right outline.
    /// </summary>
    void rightEyeColor(object sender, EventArgs e) {
      Button b = (Button)sender;
      Color c = b.BackColor;
      setEyeColor(c, false);
    }

    [SuppressMessage("Microsoft.Reliability",
    "CA2000:DisposeObjectsBeforeLosingScope", Justification =
    "we are relying on the setApartmentState to do this.")]
    public void runWebCam() {
      new normeto.webcam.WebCam(this.pictureBox1, new System.EventHandler(this.saveWebCam)).ShowDialog();
    }
    private void saveWebCam(object sender, System.EventArgs e) {
      this.setImage(this.pictureBox1.Image);
    }

    /// <summary>
    /// The white swatch opens the colour dialog for a custom colour, and cancelling aborts. A new
    /// iris and pupil pair is appended, and paint draws it over the earlier pairs.
    /// </summary>
    private void setEyeColor(Color c, bool left) {
      if (c.Equals(Color.White)) {
        if (!System.Windows.Forms.DialogResult.OK.Equals(colorDialog1.ShowDialog(this)))
          return;
        c = colorDialog1.Color;
      }
      if (left) {
        eye_color.Add(new Ellipse(new Point(61, 104), new Size(80, 80), c, true));
        eye_color.Add(new Ellipse(new Point(89, 131), new Size(25, 25), Color.Black, false));
      } else {
        eye_color.Add(new Ellipse(new Point(258, 104), new Size(80, 80), c, true));
        eye_color.Add(new Ellipse(new Point(286, 131), new Size(25, 25), Color.Black, false));
      }
      panel1.Invalidate();
    }

    /// <summary>
    /// The image is resized to the panel size at load time before becoming the background.
    /// </summary>
    private void setImage(Image im) {
      Image im2 = resizeImage(im, this.panel1.Size);
      panel1.BackgroundImage = im2;
    }

    void spotColor_Click(object sender, EventArgs e) {
      this.Spot.Checked = true;
      if (System.Windows.Forms.DialogResult.OK.Equals(colorDialog1.ShowDialog(this))) {
        spotColor.BackColor = colorDialog1.Color;
      }
    }

    //the lost event will place it into the poc
    void tb_Lost(object sender, EventArgs e) {
      TextBox tb = (TextBox)sender;
      poc.Add(new Text(tb.Location, alphaColor.BackColor, tb.Text, tb.Font));
      panel1.Controls.Remove(tb);
      tb.Dispose();
      panel1.Invalidate();
      
    }

    /// <summary>
    /// One-shot handler armed by mouse down in Alpha mode: it places a 200x50 text box at the
    /// click, focuses it and unhooks itself.
    /// </summary>
    void tb_place(object sender, MouseEventArgs e) {
      p1 = new Point(e.X, e.Y);
      System.Windows.Forms.TextBox tb = new System.Windows.Forms.TextBox();
      tb.Location = p1;
      tb.ForeColor = alphaColor.BackColor;
      tb.Multiline = true;
      tb.LostFocus += new System.EventHandler(this.tb_Lost);
      tb.ScrollBars = ScrollBars.Vertical;
      tb.Size = new System.Drawing.Size(200, 50);
      panel1.Controls.Add(tb);
      tb.Focus();
      panel1.MouseUp -= new MouseEventHandler(this.tb_place);
    }

    #region Scroll
    void trackBar1_Scroll(object sender, EventArgs e) {//left eye
      drawBlood();
    }

    void trackBar2_Scroll(object sender, EventArgs e) { //right eye
      drawBlood();
    }
    #endregion
    void miClose_Click(object sender, EventArgs e) {
      this.Close();
    }

    /// <summary>
    /// While true, paint draws overlays over a selected stored image and SelectedIndexChanged keeps
    /// Delete/Update hidden; button4_Click resets it.
    /// </summary>
    bool importPrevChk = false;
    /// <summary>
    /// In edit mode, shows the stored list so a stored image can be chosen as the new picture's
    /// base.
    /// </summary>
    void importPrev_Click(object sender, EventArgs e) {
      importPrevChk = true;
      this.importPrev.Visible = false;
      this.comboBox1.Visible = true;
      if (comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;
      comboBox1.BringToFront();
    }
    #region Amsler
    /// <summary>
    /// Amsler (labelled Tympanogram in audio mode) clears the overlays and loads template 11; in
    /// audio mode it also shrinks the tool group, selects the tympanogram tool and shows both value
    /// groups. An unsaved audiogram line is dropped.
    /// </summary>
    void radioButtonAmsler_CheckedChanged(object sender, EventArgs e) {
      if (radioButtonAmsler.Checked) {
        poc.Clear();
        blood.Clear();
        eye_color.Clear();

        panel1.BackgroundImage = getImage(11, radioAudio.Checked ? PicType.Audio : PicType.Opto);

      }
      if (radioAudio.Checked) {
        if (radioButtonAmsler.Checked) groupBox4.Size = new Size(144,88);
        radioTympano.Visible = radioButtonAmsler.Checked;
        radioTympano.Checked = radioButtonAmsler.Checked;
        groupBox6.Visible = radioButtonAmsler.Checked;
        groupBox7.Visible = radioButtonAmsler.Checked;
      }
      currentAudio = null;
    }
    #endregion
    #region Dicom
    /// <summary>
    /// A string sender carries a file path from the constructor; any other sender opens a .dcm file
    /// dialog.
    /// </summary>
    private void radioButtonDicom_CheckedChanged(object sender, EventArgs e) {
      if (radioButtonDicom.Checked) {
        newestimage = null;
        currentImageType = ImageType.Dicom;

        bool fromargs = false;

        if (sender != null) {
          if (sender is string) {
            fromargs = true;
            String sString = (String)sender;
            if (!string.IsNullOrEmpty(sString))
              newestimage = sString;
          }
        }
        if (!fromargs) {
          OpenFileDialog ofd = new OpenFileDialog();
          ofd.Filter = "Dicom (*.dcm)|*.dcm";
          ofd.FilterIndex = 1;

          if (DialogResult.OK.Equals(ofd.ShowDialog()))
            newestimage = ofd.FileName;
        }

        // The flag is set only when displayDicom succeeds; otherwise every DICOM state value is
        // reset and the panel cleared.
        bool seterroronload = false;
        if (!string.IsNullOrEmpty(newestimage)) {
          if (!displayDicom(newestimage, Path.GetFileName(newestimage))) panel1.BackgroundImage = null;
          else seterroronload = true;
        }
        if (!seterroronload) {
          newestimage = null;
          currentImageType = ImageType.Other;
          currentImageFile = null;
          this.panel1.BackgroundImage = null;
        }

        panel1.Invalidate();
      }
    }

    /// <summary>
    /// Loads a DICOM file: it lists each tag as
    /// "tag&lt;TAB&gt;&lt;TAB&gt;description&lt;TAB&gt;&lt;TAB&gt;v1, v2" in the notes and shows
    /// the first image. It returns false if the library fails to start, the file cannot be read
    /// (with a message box), there are no images, or the first bitmap is null. On success it
    /// records the bitmap and path for saving.
    /// </summary>
    bool displayDicom(string filePathAndName, string fileName) {
      bool bBool = false;
      StringBuilder sERRORMESSAGE = null;
      normeto.libs.NORMETODicom cniDicom = new normeto.libs.NORMETODicom(out bBool, out sERRORMESSAGE);
      if (!bBool) return false;

      normeto.libs.NORMETODicomFile cniDicomFile = null;
      if (!cniDicom.getDicom(filePathAndName, fileName, out sERRORMESSAGE, out cniDicomFile)) {
        MessageBox.Show(sERRORMESSAGE.ToString(), "DICOM Import Error");
        return false;
      }

      if (ValneVo.NotNullOrEmpty<normeto.libs.NORMETODicomTag>(cniDicomFile.normetoDicomTagList)) {
        //create a list of info about the image
        textBox1.Multiline = true;
        textBox1.WordWrap = false;
        textBox1.ScrollBars = ScrollBars.Both;
        textBox1.Text = String.Empty;

        foreach (normeto.libs.NORMETODicomTag cniDicomTag in cniDicomFile.normetoDicomTagList) {
          if (!string.IsNullOrEmpty(cniDicomTag.tag)) {
            textBox1.Text += cniDicomTag.tag + "\t\t";
          }
          if (!string.IsNullOrEmpty(cniDicomTag.description)) {
            textBox1.Text += cniDicomTag.description + "\t\t";
          }
          object[] values = (object[])cniDicomTag.valueArr;
          if (NORMETOArray.NotNullOrEmpty<object>(values)) {
            for (int i = 0; i < values.Length; i++) {
              object o = values[i];
              textBox1.Text += o.ToString();
              if (i != values.Length - 1) textBox1.Text += ", ";
            }
          }
          textBox1.Text += Environment.NewLine;
        }
        tagText = this.textBox1.Text;
      }
      if (cniDicomFile.normetoDicomImages == null) return false;
      if (!ValneVo.NotNullOrEmpty(cniDicomFile.normetoDicomImages.normetoDicomImageList)) return false;
      normeto.libs.NORMETODicomImage imageToShow = cniDicomFile.normetoDicomImages.normetoDicomImageList[0];
      if (imageToShow.bitmap == null) return false;

      this.setImage(imageToShow.bitmap);
      currentImageFile = imageToShow.bitmap;
      newestimage = filePathAndName;

      return true;
    }
    #endregion

    #region audio gram
    /// <summary>
    /// Right ear draws red, left ear blue.
    /// </summary>
    private Color getAudioColor() {
      if (rbRightEar.Checked) return Color.Red;
      else return Color.Blue;
    }

    /// <summary>
    /// Label such as "X:Left Air": the symbol, the ear, and the text of the audio type up to its
    /// first space.
    /// </summary>
    private string getAudioText() {
      return getAudioSymbol() + ":" + (this.rbLeftEar.Checked ? "Left" : "Right") + " " + audioType.Text.Substring(0, audioType.Text.IndexOf(' '));
    }

    /// <summary>
    /// Symbol for each audio type and ear; with no type selected it falls back to the air
    /// conduction pair.
    /// </summary>
    private string getAudioSymbol() {
      switch (audioType.SelectedIndex) {
        case 0:// air conduction
          if (rbLeftEar.Checked) return "X";
          else return "O";
        case 1://Bone Conduction
          if (rbLeftEar.Checked) return ">";
          else return "<";
        case 2://Air Masked
          if (rbLeftEar.Checked) return "■";
          else return "▲";
        case 3://Bone Masked
          if (rbLeftEar.Checked) return "]";
          else return "[";
      }
      return rbLeftEar.Checked ? "X" : "O";
    }
    #endregion

    #region Dicom Folder

    /// <summary>
    /// Loads the newest .dcm file, by creation time, from the "dicomPic" folder; failure or no file
    /// resets the DICOM state as the single-file path does.
    /// </summary>
    private void radioButtonDicomFolder_CheckedChanged(object sender, EventArgs e) {
      if (radioButtonDicomFolder.Checked) {
        currentImageType = ImageType.Dicom;
        bool setb4failure = false;
        string dir = normeto.libs.NORMETOAdmin.getIniValue("dicomPic");

        if (dir == null) {
          miChangeDicomDir_Click(null, null);
        }

        if (dir != null) {
          string[] files = Directory.GetFiles(dir);
          newestimage = null;
          DateTime newestdate = DateTime.MinValue;
          for (int i = 0; i < files.Length; i++) {
            files[i] = files[i].ToLower();

            if ((files[i].EndsWith(".dcm")) &&
                  System.IO.File.GetCreationTime(files[i]).CompareTo(newestdate) > 0) {
              newestdate = System.IO.File.GetCreationTime(files[i]);
              newestimage = files[i];
            }
          }

          if (!string.IsNullOrEmpty(newestimage)) {
            try {
              if (!displayDicom(newestimage, Path.GetFileName(newestimage))) panel1.BackgroundImage = null;
              else setb4failure = true;
            } catch (SystemException syst_except) {
              System.Diagnostics.Debug.WriteLine(syst_except.ToString());

            }
          } else {
            MessageBox.Show("No image found.", "Warning");
          }
        }
        if (!setb4failure) {
          currentImageType = ImageType.Other;
          currentImageFile = null;
          newestxml = null;
          newestimage = null;
        }

        panel1.Invalidate();
      }
    }

    /// <summary>
    /// Saves the folder under the "dicomPic" key read by the DICOM folder template.
    /// </summary>
    private void miChangeDicomDir_Click(object sender, EventArgs e) {
      System.Windows.Forms.FolderBrowserDialog fbd = new FolderBrowserDialog();
      fbd.Description = "Folder containing images";
      String s = normeto.libs.NORMETOAdmin.getIniValue("dicomPic");
      if (s != null) {
        fbd.SelectedPath = s;
      }
      fbd.ShowNewFolderButton = true;
      if (fbd.ShowDialog().Equals(DialogResult.OK)) {
        normeto.libs.NORMETOAdmin.setIniValue("dicomPic", fbd.SelectedPath, true);
      }
    }
    #endregion

    #region Dot Matrix
    /// <summary>
    /// Each small swatch selects its shade radio, which getBrushNum reads on the next click.
    /// </summary>
    private void button3_Click(object sender, EventArgs e) {
      this.radioButtonWhite.Checked = true;
    }

    private void button5_Click(object sender, EventArgs e) {
      this.radioButtonLightGray.Checked = true;
    }

    private void button6_Click(object sender, EventArgs e) {
      this.radioButtonBlack.Checked = true;
    }

    private void button7_Click(object sender, EventArgs e) {
      this.radioButtonGray.Checked = true;
    }
    #endregion

    #region Free Hand, Line, Circle
    private void circleColor_Click(object sender, EventArgs e) {
      Circle.Checked = true;
      if (System.Windows.Forms.DialogResult.OK.Equals(colorDialog1.ShowDialog(this))) {
        circleColor.BackColor = colorDialog1.Color;
      }
    }

    /// <summary>
    /// Wired to the fill swatch: it selects the Fill tool and its colour.
    /// </summary>
    private void appointmentUpdate_Click(object sender, EventArgs e) {
      SolidCircle.Checked = true;
      if (System.Windows.Forms.DialogResult.OK.Equals(colorDialog1.ShowDialog(this))) {
        fillColor.BackColor = colorDialog1.Color;
      }
    }
    #endregion
    #region Rotate
    /// <summary>
    /// Rotates the background 90 degrees clockwise in place; annotations are not rotated with it.
    /// </summary>
    private void menuItem5_Click(object sender, EventArgs e) {
      Image im = panel1.BackgroundImage;
      im.RotateFlip(RotateFlipType.Rotate90FlipNone);
      this.panel1.BackgroundImage = im;
      panel1.Invalidate();
    }

    #endregion
    #region Audio
    /// <summary>
    /// Audio only: the current line is committed, then cursor tracking for the grid snap is
    /// attached while the audiogram tool is on and detached, along with the unsaved line, when it
    /// is off.
    /// </summary>
    private void AudioGram_CheckedChanged(object sender, EventArgs e) {
      if (radioAudio.Checked) {
        this.groupBox8.Visible = radioButtonAudioGram.Checked;
        saveAudio();
        if (radioButtonAudioGram.Checked) {
          panel1.MouseMove += new MouseEventHandler(this.Panel1_MouseMove);
          panel1.MouseLeave += new EventHandler(this.Panel1_Leave);
        } else {
          panel1.MouseMove -= new MouseEventHandler(this.Panel1_MouseMove);
          panel1.MouseLeave -= new EventHandler(this.Panel1_Leave);
          currentAudio = null;
        }
      }
    }

    /// <summary>
    /// Clearing the marker hides the crosshair once the pointer leaves the panel.
    /// </summary>
    private void Panel1_Leave(object sender, EventArgs e) {
      lineMarker = Point.Empty;

      panel1.Invalidate();
    }

    /// <summary>
    /// Snaps the pointer to the nearest grid column and row. Each search stops as soon as the
    /// distance grows, which works because the arrays ascend. Example at scale 1 with x 150:
    /// distances 79, 40, 2, then 17, so the column is 148.
    /// </summary>
    private void Panel1_MouseMove(object sender, MouseEventArgs e) {
      float ratio_width = panel1.Width / 400f;
      float ratio_height = panel1.Height / 268f;

      Point cp = Point.Empty;

      if (radioButtonInternal.Checked || radioButtonBoth.Checked) {//if its an audiogram
        //find the closest column
        float closestWidth = Math.Abs(e.X - audiocolumns[0] * ratio_width);
        int indexCol = 0;
        for (int i = 1; i < audiocolumns.Length; i++) {
          if (Math.Abs(e.Location.X - audiocolumns[i] * ratio_width) < closestWidth) {
            closestWidth = Math.Abs(e.Location.X - audiocolumns[i] * ratio_width);
            indexCol = i;
          } else {
            break;

          }
        }

        //find the closest row
        int indexRow = 0;
        closestWidth = Math.Abs(e.Y - audiorows[0] * ratio_height);
        for (int i = 1; i < audiorows.Length; i++) {
          if (Math.Abs(e.Location.Y - audiorows[i] * ratio_height) < closestWidth) {
            closestWidth = Math.Abs(e.Location.Y - audiorows[i] * ratio_height);
            indexRow = i;
          } else {
            break;
          }
        }
        cp = new Point((int)(audiocolumns[indexCol] * ratio_width), (int)(audiorows[indexRow] * ratio_height));
      } else if (radioButtonAmsler.Checked) { }

      // Repaints only when the snapped point actually changes.
      if (cp != this.lineMarker) {
        lineMarker = cp;
        panel1.Invalidate();
      }
    }

    /// <summary>
    /// Commits a non-empty line to poc and always starts fresh; ear and type changes call it so
    /// each line keeps one colour and symbol.
    /// </summary>
    private void saveAudio() {
      if (currentAudio != null && !currentAudio.isEmpty()) {
        poc.Add(currentAudio);
      }
      currentAudio = null;
    }

    private void rbLeftEar_CheckedChanged(object sender, EventArgs e) {
      if (rbLeftEar.Checked) {
        saveAudio();
      }
    }

    private void rbRightEar_CheckedChanged(object sender, EventArgs e) {
      if (rbRightEar.Checked) {
        saveAudio();
      }
    }

    private void audioType_SelectedIndexChanged(object sender, EventArgs e) {
      saveAudio();
    }

    /// <summary>
    /// Audio mode only repaints the tympanogram; optometry mode rebuilds the ratio ellipses.
    /// </summary>
    private void numericUpDown1_ValueChanged(object sender, EventArgs e) {
      if (radioAudio.Checked) { panel1.Invalidate(); return; }
      this.drawCD();
    }


    /// <summary>
    /// Type B and Type C exclude each other per ear; any change repaints.
    /// </summary>
    private void chkBRT_CheckedChanged(object sender, EventArgs e) {
      if (chkBRT.Checked) {
        chkCRT.Checked = false;
        panel1.Invalidate();
      } else if (!chkCRT.Checked)
        panel1.Invalidate();
    }

    /// <summary>
    /// Rebuilds both ratio ellipses: numericUpDown1 for the unshifted one, numericUpDown2 for the
    /// one shifted right.
    /// </summary>
    private void drawCD() {

      cdratio.Clear();
      this.drawCD(numericUpDown1.Value, true);
      this.drawCD(this.numericUpDown2.Value, false);
      panel1.Invalidate();
    }

    private void chkBLT_CheckedChanged(object sender, EventArgs e) {
      if (chkBLT.Checked) {
        chkCLT.Checked = false;
        panel1.Invalidate();
      } else if (!chkCLT.Checked)
        panel1.Invalidate();

    }

    private void chkCRT_CheckedChanged(object sender, EventArgs e) {
      if (chkCRT.Checked) {
        chkBRT.Checked = false;
        panel1.Invalidate();
      } else if (!chkCRT.Checked)
        panel1.Invalidate();
    }

    private void chkCLT_CheckedChanged(object sender, EventArgs e) {
      if (chkCLT.Checked) {
        chkBLT.Checked = false;
        panel1.Invalidate();
      } else if (!chkBLT.Checked)
        panel1.Invalidate();
    }
    #endregion

    /// <summary>
    /// Opens one picture list window at a time for this account; Init runs after the window is
    /// shown.
    /// </summary>
    private void miExternalPicList_Click(object sender, EventArgs e) {
      if (f != null) f.Close();
      f = new Form();
      normeto.libs.NORMETOPicPanel picPanel = new normeto.libs.NORMETOPicPanel();
      f.Text = "GarteLix Picture List";
      f.Icon = this.FindForm().Icon;

      f.Font = new System.Drawing.Font(
          "Ariel",
          8F,
          System.Drawing.FontStyle.Regular);
      f.MaximizeBox = true;
      f.Size = new Size(picPanel.Size.Width + 60, picPanel.Size.Height + 90);
      f.Controls.Add(picPanel);

      picPanel.Location = new Point(22, 25);
      picPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      f.Show();
      picPanel.Init(acctid);
    }

    /// <summary>
    /// The mode switch is usable only in edit mode, together with the template choice.
    /// </summary>
    private void groupBox1_EnabledChanged(object sender, EventArgs e) {
      panelVisionAudio.Enabled = groupBox1.Enabled;
    }

    /// <summary>
    /// A nonzero pressure turns on that ear's Type C curve and zero turns it off.
    /// </summary>
    private void numericUpDown3_ValueChanged(object sender, EventArgs e) {
      if (radioAudio.Checked) {
        chkCRT.Checked = numericUpDown3.Value != 0;
        panel1.Invalidate();
      }
    }

    private void numericUpDown4_ValueChanged(object sender, EventArgs e) {
      if (radioAudio.Checked) {
        chkCLT.Checked = numericUpDown4.Value != 0;
        panel1.Invalidate();
      }
    }

    /// <summary>
    /// Switches between audio and optometry labels, tools and up-down ranges, then reloads the Both
    /// template for the new mode.
    /// </summary>
    private void radioAudio_CheckedChanged(object sender, EventArgs e) {

      if (radioAudio.Checked) {
        radioButtonBoth.Text = "Audiogram";
        radioButtonInternal.Text = "Audiogram 2";
        radioButtonExternal.Visible = false;
        radioButtonCornea.Visible = false;
        radioButtonDotMatrix.Visible = false;
        radioButtonAmsler.Text = "Tympanogram";
        radioButtonAudioGram.Visible = true;
        radioButtonAudioGram.Checked = true;
        groupBox4.Height = 160;
        if (this.audioType.Items.Count > 0) this.audioType.SelectedIndex = 0;
        
        
        // The ranges are widened to 0..3.5 in steps of 0.1 before the caller's values are applied,
        // so values above the designer maximum of 1 are accepted.
        numericUpDown1.Maximum = 3.5M;
        numericUpDown2.Maximum = 3.5M;
        numericUpDown1.DecimalPlaces = 1;
        numericUpDown2.DecimalPlaces = 1;
        numericUpDown1.Increment = 0.1M;
        numericUpDown2.Increment = 0.1M;

        // A value outside the range makes the Value setter throw; it is ignored and the up-down
        // keeps its old value.
        if (num != null) {
          try {
            this.numericUpDown1.Value = (decimal)num;
          } catch (Exception) { }
        }
        if (num2 != null) {
          try {
            this.numericUpDown2.Value = (decimal)num2;
          } catch (Exception) { }
        }

        if (num3 != null) {
          try {
            this.numericUpDown3.Value = (decimal)num3;
          } catch (Exception) { }
        }
        if (num4 != null) {
          try {
            this.numericUpDown4.Value = (decimal)num4;
          } catch (Exception) { }
        }
        this.numericUpDown3.Visible = this.numericUpDown4.Visible = this.chkBLT.Visible = this.chkBRT.Visible = this.chkCLT.Visible = this.chkCRT.Visible = true;
      } else {
        currentAudio = null;
        FreeHand.Checked = true;
        radioButtonBoth.Text = "Both";
        radioButtonInternal.Text = "Internal";
        radioButtonExternal.Visible = true;
        radioButtonCornea.Visible = true;
        radioButtonDotMatrix.Visible = true;
        radioButtonAmsler.Text = "Amsler";
        radioButtonAudioGram.Visible = false;
        radioButtonAudioGram.Checked = false;
        groupBox4.Height = 69;
      }

      // Forces the Both template to reload, with its handler called directly if it is already
      // checked.
      if (radioButtonBoth.Checked) radioButtonBoth_CheckedChanged(null, null);
      else radioButtonBoth.Checked = true;
    }

    #region draw Ellipse
    /// <summary>
    /// Ratio ellipse sized from the panel width: eWidth = (int)(0.12w) * num and eHeight =
    /// (int)(0.09w) * num. It is centred horizontally at offset + 0.3w and vertically at 0.44h,
    /// where the offset is w/170 for one eye and 0.4w for the other. Example: w 400, h 266, num 0.5
    /// gives 24x18 at (110,108), or (268,108) for the shifted one.
    /// </summary>
    public void drawCD(decimal num, bool left) {


      Color c = Color.Yellow;
      int width = this.panel1.Width / 170;
      if (!left) width = (int)(this.panel1.Width * 0.4);
      int eWidth = (int)(((int)(this.panel1.Width * 0.12)) * num);
      int eHeight = (int)(((int)(this.panel1.Width * 0.09)) * num);
      int x = width + (int)(this.panel1.Width * 1.2 / 4) - eWidth / 2;
      int y = (int)(this.panel1.Height * 0.88 / 2) - eHeight / 2;
      // A black ellipse one pixel larger on each side goes in first, so it rings the yellow one
      // drawn after it.
      cdratio.Add(new Ellipse(new Point(x - 1, y - 1), new Size(eWidth + 2, eHeight + 2), Color.Black, false));
      cdratio.Add(new Ellipse(new Point(x, y), new Size(eWidth, eHeight), c, true));

    }
    #endregion

    /// <summary>
    /// On resize, the size-dependent overlays are rebuilt, then annotations and the current
    /// audiogram line are scaled by new size / last size. Example: 400x266 to 600x399 gives 1.5
    /// both ways. The first call only records the size, and a zero last dimension is treated as 1
    /// to avoid dividing by zero.
    /// </summary>
    private void recPage_pic_Resize(object sender, EventArgs e) {
      if (groupBox6.Visible) drawCD();
      if (groupBox3.Visible) this.drawBlood();
      Size last = last_size;
      if (!last.IsEmpty) {
        if (last.Height < 1) {
          last.Height = 1;
        }
        if (last.Width < 1) {
          last.Width = 1;
        }
        float ratio_width = (float)panel1.Width / (float)last.Width;
        float ratio_height = (float)panel1.Height / (float)last.Height;
        if (poc != null) {
          for (int count = 0; count < poc.Count; count++)
            resize(poc[count], ratio_width, ratio_height);
        }
        if (currentAudio != null) resize(currentAudio, ratio_width, ratio_height);
      }
      last_size = panel1.Size;
    }

    /// <summary>
    /// Resize the object based on the ratios of what the looked like before and now.
    /// </summary>
    /// <param name="poc"></param>
    /// <param name="ration_width"></param>
    /// <param name="ration_height"></param>
    void resize(PaintObj poc, float ration_width, float ratio_height) {
      // Each paint object scales its own coordinates.
      poc.resize(ration_width, ratio_height);
    }
  }
}
