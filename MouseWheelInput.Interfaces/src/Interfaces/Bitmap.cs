using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

namespace MouseWheelInput.Interfaces
{
  /// <summary>
  /// Implements a class that holds an Image and the name of the file it was loaded from.
  /// </summary>
  [DefaultProperty("Image")]
  [Serializable]
  public class zBitmap : ICloneable
  {
    private string fileName = null;
    private Image bitmap = null;

    /// <summary>
    /// A load failure is only logged, leaving Image null while FileName is kept.
    /// </summary>
    public zBitmap(string filename)
    {
      fileName = filename;
      bitmap = null;
      if(filename != null && filename != "")
      {
        try
        {
          // Image.FromFile keeps the file open for as long as the image exists.
          bitmap = Image.FromFile(filename);
        }
        catch(Exception e)
        {
          System.Diagnostics.Debug.WriteLine("zBitmap: Load failed!"+e.ToString());
        }
      }
    }
    
    [XmlIgnore]    
    public System.Drawing.Image Image
    {
      get { return bitmap; }
      set { bitmap = value; }
    }

    public string FileName
    {
      get { return fileName; }
      set { fileName = value; }
    }
    
    public override string ToString()
    {
      return fileName;
    }
    
    public object Clone()
    {
      // Reloads from the file instead of sharing the Image instance.
      return new zBitmap(this.fileName);
    }
  }

  /// <summary>
  /// Implements a class for editing a zBitmap property using an OpenFileDialog.
  /// </summary>
  public class BitmapEditor: UITypeEditor 
  {
    /// <summary>
    /// Set before each dialog and cleared by FileOk, so it stays set when the user cancels.
    /// </summary>
    private bool canceled = false;

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) 
    {
      if (context != null && context.Instance != null && provider != null) 
      {
        OpenFileDialog dlgOpen = new OpenFileDialog();
        dlgOpen.FileOk += new System.ComponentModel.CancelEventHandler(dlgOpen_FileOk);					
        
        dlgOpen.Filter = "All Picture files (*.bmp, *.jpg, *.jpeg, *.gif, *.tif, *.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.tif;*.png|All files (*.*)|*.*";
        // Cancelling the dialog does not raise FileOk, so canceled stays true and value is kept.
        canceled = true;
        dlgOpen.ShowDialog();
        if(!canceled)
          value = new zBitmap(dlgOpen.FileName);
        dlgOpen.Dispose();
      }
      return value;
    }

    public override bool GetPaintValueSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override void PaintValue(PaintValueEventArgs e)
    {
      base.PaintValue(e);
      
      // Draws the image stretched to the swatch; with no image the swatch is filled white.
      if(e.Value != null && ((zBitmap)e.Value).Image != null)
        e.Graphics.DrawImage( ((zBitmap)e.Value).Image,	e.Bounds);
      else
        e.Graphics.FillRectangle(Brushes.White, e.Bounds);
    }
    public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
    {
      if(context != null && context.Instance != null)
        return System.Drawing.Design.UITypeEditorEditStyle.Modal;
      else
        return base.GetEditStyle(context);
    }

    void dlgOpen_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Records whether a FileOk handler vetoed the chosen file.
      canceled = e.Cancel;
    }
  }
}
