/*
 * Edits a WPF brush that can be solid, a horizontal or vertical linear gradient, a radial gradient
 * or an image. It exposes hue (a 0–1530 slider), a point in a 200×200 saturation/value square,
 * RGBA bytes and the resulting CurrentColor and CurrentBrush as dependency properties. Most
 * property callbacks and commands funnel into ReInitializeControl, whose IsAllowToModify flag
 * drops the nested callbacks its own writes raise. Each gradient stop appears as a ThumbPart on a
 * 200-pixel strip and maps to a GradientStop shared by the preview brush and CurrentBrush. Static
 * state holds ten custom swatches, the swatch bound to CurrentBrush, the eyedropper snapshot and
 * swatch brushes kept in an XML file.
 */
using GALVETIX.Common.Base;
using GALVETIX.Common.Helpers;
using GALVETIX.Logger;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml;

namespace GALVETIX.Controls
{
    /// <summary>
    /// The visuals come from a control template, and the parts fetched in OnApplyTemplate are
    /// optional. When a part is missing, the members that need it (MoveThumb, SaveBrushesToXML,
    /// SetCustomsColors) return without doing anything.
    /// </summary>
    public class ColorPicker : Control
    {
        /// <summary>
        /// Gradient strip from the template. Click and drag positions are measured against it, so
        /// thumb X coordinates run 0..200 across the strip.
        /// </summary>
        private ItemsControl m_GradientStopDeatils;
        /// <summary>
        /// Grid whose RadioButton logical children are the custom swatches. SaveBrushesToXML and
        /// SetCustomsColors walk those children in order.
        /// </summary>
        private Grid m_CustomColors;
        /// <summary>
        /// Filled in the Loaded handler. timer_Tick reads its CompositionTarget to turn device
        /// pixels into device-independent units, so the eyedropper needs the control to have been
        /// loaded inside a window first.
        /// </summary>
        private HwndSource hwndSource;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // An `as` cast yields null when the template has no such part or the part is a
            // different type, and later code checks for that null.
            m_GradientStopDeatils = GetTemplateChild("PART_GradientStopDeatils") as ItemsControl;
            m_CustomColors = GetTemplateChild("CustomColors") as Grid;
        }


        /// <summary>
        /// Holds the ThumbPart elements drawn on the gradient strip. It has no default value; the
        /// instance constructor assigns a fresh collection to each control.
        /// </summary>
        public static DependencyProperty ThumbsCollectionProperty = DependencyProperty.Register("ThumbsCollection", typeof(ObservableCollection<ThumbPart>), typeof(ColorPicker));

        /// <summary>
        /// Hue position in six 255-wide segments, from 0 (red) through magenta, blue, cyan, green
        /// and yellow back to red at 1530. Its callback first recomputes CanvasIdealColor, then
        /// recolors through ReInitializeControl.
        /// </summary>
        public static DependencyProperty ColorSliderValueProperty = DependencyProperty.Register("ColorSliderValue", typeof(int), typeof(ColorPicker), new FrameworkPropertyMetadata(ColorSliderValueChanged));

        public static DependencyProperty IsOnlySolidProperty = DependencyProperty.Register("IsOnlySolid", typeof(bool), typeof(ColorPicker));

        /// <summary>
        /// Point inside the 200×200 square: X/200 is saturation and 1 − Y/200 is value. For
        /// example, (200, 0) is full saturation at full brightness.
        /// </summary>
        public static DependencyProperty ThumbLocationProperty = DependencyProperty.Register("ThumbLocation", typeof(Point), typeof(ColorPicker), new FrameworkPropertyMetadata(ThumbLocationChanged));
        /// <summary>
        /// Reentrancy guard for ReInitializeControl. While it is false, every callback that reaches
        /// ReInitializeControl returns at once. Nested changes are dropped, not queued.
        /// </summary>
        private bool IsAllowToModify = true;

        /// <summary>
        /// Static, so one swatch at a time is shared by every ColorPicker instance. It is the
        /// swatch whose Background is two-way bound to CurrentBrush.
        /// </summary>
        private static RadioButton ActiveRadioButton = null;


        public ObservableCollection<ThumbPart> ThumbsCollection
        {
            get => (ObservableCollection<ThumbPart>)GetValue(ThumbsCollectionProperty);
            set => SetValue(ThumbsCollectionProperty, value);
        }


        public int ColorSliderValue
        {
            get => (int)GetValue(ColorSliderValueProperty);
            set => SetValue(ColorSliderValueProperty, value);
        }

        public bool IsOnlySolid
        {
            get => (bool)GetValue(IsOnlySolidProperty);
            set => SetValue(IsOnlySolidProperty, value);
        }


        /// <summary>
        /// Because CalculateCanvasIdealColor runs outside ReInitializeControl, the square's hue
        /// still follows the slider when ConvertColorToPos moves the slider during a guarded pass.
        /// </summary>
        public static void ColorSliderValueChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker;
            if ((colorPicker = depObj as ColorPicker) == null) return;


            // Called before ReInitializeControl so that the square's background matches the new
            // hue even if the recolor that follows is dropped by the guard.
            colorPicker.CalculateCanvasIdealColor((int)args.NewValue);
            colorPicker.ReInitializeControl(ChangeType.SliderValue, (int)args.NewValue);
        }

        public Point ThumbLocation
        {
            get => (Point)GetValue(ThumbLocationProperty);
            set => SetValue(ThumbLocationProperty, value);
        }

        /// <summary>
        /// Moving the point in the square recomputes CurrentColor from that point and the current
        /// hue in the ThumbLocation branch.
        /// </summary>
        public static void ThumbLocationChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker;
            if ((colorPicker = depObj as ColorPicker) == null) return;
            colorPicker.ReInitializeControl(ChangeType.ThumbLocation, (Point)args.NewValue);
        }

        /// <summary>
        /// The thumb whose gradient stop receives color edits. When it is null, edits only change
        /// CurrentColor and, in solid mode, CurrentBrush.
        /// </summary>
        private ThumbPart ActiveThumb { get; set; }

        /// <summary>
        /// Maps each thumb to its GradientStop. InitializeThumb adds the same stop instance to
        /// CanvasLinearBrush and, in gradient mode, to CurrentBrush, so setting its Color or Offset
        /// updates both brushes without building a new brush.
        /// </summary>
        private Dictionary<ThumbPart, GradientStop> ThumbStopsCollection = new Dictionary<ThumbPart, GradientStop>();

        /// <summary>
        /// The opaque red default matches CanvasIdealColor's default, which is the hue at slider
        /// position 0.
        /// </summary>
        public static DependencyProperty CurrentColorProperty = DependencyProperty.Register("CurrentColor", typeof(Color), typeof(ColorPicker), new FrameworkPropertyMetadata(Color.FromArgb(255, 255, 0, 0), CurrentColorChanged));

        /// <summary>
        /// Fully saturated color of the current hue, used as the square's base. Only
        /// CalculateCanvasIdealColor writes it.
        /// </summary>
        public static DependencyProperty CanvasIdealColorProperty = DependencyProperty.Register("CanvasIdealColor", typeof(Color), typeof(ColorPicker), new FrameworkPropertyMetadata(Color.FromArgb(255, 255, 0, 0)));

        /// <summary>
        /// Horizontal preview brush behind the thumbs. The code casts it to LinearGradientBrush in
        /// several places, so it must stay that type; the constructor sets it that way.
        /// </summary>
        public static DependencyProperty CanvasLinearBrushProperty = DependencyProperty.Register("CanvasLinearBrush", typeof(Brush), typeof(ColorPicker));

        public static DependencyProperty CurrentBrushProperty = DependencyProperty.Register("CurrentBrush", typeof(Brush), typeof(ColorPicker), new FrameworkPropertyMetadata(CurrentBrushChanged));


        public Color CurrentColor
        {
            get => (Color)GetValue(CurrentColorProperty);
            set => SetValue(CurrentColorProperty, value);
        }

        public static void CurrentColorChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker;
            if ((colorPicker = depObj as ColorPicker) == null) return;

            colorPicker.ReInitializeControl(ChangeType.Color, (Color)args.NewValue);
        }



        public Color CanvasIdealColor
        {
            get => (Color)GetValue(CanvasIdealColorProperty);
            set => SetValue(CanvasIdealColorProperty, value);
        }


        public Brush CanvasLinearBrush
        {
            get => (Brush)GetValue(CanvasLinearBrushProperty);
            set => SetValue(CanvasLinearBrushProperty, value);
        }

        public Brush CurrentBrush
        {
            get => (Brush)GetValue(CurrentBrushProperty);
            set => SetValue(CurrentBrushProperty, value);
        }

        /// <summary>
        /// Static, so every instance shares the same ten swatch models. Buttons are matched by
        /// their Radio value when a swatch's brush is copied or reset.
        /// </summary>
        public static ObservableCollection<CustomColorButton> CustomColors { get; set; }

        /// <summary>
        /// Rebuilds the editor from an incoming brush unless that brush is effectively the same
        /// gradient. When the old and new brushes are both gradients of the same kind with the same
        /// stop count, stops are compared by reference at each index and the change is ignored if
        /// at most one differs. For example, old stops [a,b,c] against new [a,b,d] give one
        /// difference and return early, while [a,x,y] gives two and reloads. A brush rebuilt from
        /// the very same stop objects gives zero differences.
        /// </summary>
        public static void CurrentBrushChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker;
            if ((colorPicker = depObj as ColorPicker) == null)
                return;

            //Determine that there are no change
            if (args.OldValue is LinearGradientBrush && args.NewValue is LinearGradientBrush)
            {
                if (((LinearGradientBrush)args.NewValue).GradientStops.Count() == ((LinearGradientBrush)args.OldValue).GradientStops.Count())
                {
                    int compareValue = 0;
                    for (int i = 0; i < ((LinearGradientBrush)args.NewValue).GradientStops.Count; i++)
                    {
                        // GradientStop has no equality operator, so `!=` here compares object
                        // references, not colors or offsets.
                        if (((LinearGradientBrush)args.NewValue).GradientStops[i] != ((LinearGradientBrush)args.OldValue).GradientStops[i]) compareValue++;
                    }
                    if (compareValue <= 1)
                        return;
                }
            }
            else if (args.OldValue is RadialGradientBrush && args.NewValue is RadialGradientBrush)
            {
                if (((RadialGradientBrush)args.NewValue).GradientStops.Count() == ((RadialGradientBrush)args.OldValue).GradientStops.Count())
                {
                    int compareValue = 0;
                    for (int i = 0; i < ((RadialGradientBrush)args.NewValue).GradientStops.Count; i++)
                    {
                        if (((RadialGradientBrush)args.NewValue).GradientStops[i] != ((RadialGradientBrush)args.OldValue).GradientStops[i]) compareValue++;
                    }
                    if (compareValue <= 1)
                        return;
                }
            }

            // The brush is passed as a Brush, which selects the branch that recreates thumbs from
            // its stops. If a ReInitializeControl pass is already running, the guard drops this
            // call.
            colorPicker.ReInitializeControl(ChangeType.Brush, (Brush)args.NewValue);

            // Copies the new brush into the CustomColorButton that shares the active swatch's
            // Radio value, so the swatch model follows edits. This code is skipped when the early
            // returns above fire.
            if (ActiveRadioButton != null && args.NewValue != null && ActiveRadioButton.DataContext is CustomColorButton)
            {
                foreach (var button in CustomColors)
                {
                    if (button.Radio == (ActiveRadioButton.DataContext as CustomColorButton).Radio)
                        button.CustomColor = (Brush)args.NewValue;
                }
            }
        }




        /// <summary>
        /// R, G and B are plain bytes 0..255. Each callback triggers the RGBA branch, which reads
        /// all four properties rather than only the value that changed.
        /// </summary>
        public static DependencyProperty RValueProperty = DependencyProperty.Register("RValue", typeof(byte), typeof(ColorPicker), new FrameworkPropertyMetadata(RvalueChanged));

        public static DependencyProperty GValueProperty = DependencyProperty.Register("GValue", typeof(byte), typeof(ColorPicker), new FrameworkPropertyMetadata(GValueChanged));

        public static DependencyProperty BValueProperty = DependencyProperty.Register("BValue", typeof(byte), typeof(ColorPicker), new FrameworkPropertyMetadata(BValueChanged));

        /// <summary>
        /// Alpha is held as a percentage, 0..100, with 100 (opaque) as the default. RealAValue
        /// converts it to a byte.
        /// </summary>
        public static DependencyProperty AValueProperty = DependencyProperty.Register("AValue", typeof(byte), typeof(ColorPicker), new FrameworkPropertyMetadata((byte)100, AValueChanged));

        public byte RValue
        {
            get => (byte)GetValue(RValueProperty);
            set => SetValue(RValueProperty, value);
        }


        public static void RvalueChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker;
            if ((colorPicker = depObj as ColorPicker) == null) return;

            colorPicker.ReInitializeControl(ChangeType.RGBA, (byte)args.NewValue);
        }

        public byte GValue
        {
            get => (byte)GetValue(GValueProperty);
            set => SetValue(GValueProperty, value);
        }


        public static void GValueChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker;
            if ((colorPicker = depObj as ColorPicker) == null) return;

            colorPicker.ReInitializeControl(ChangeType.RGBA, (byte)args.NewValue);
        }

        public byte BValue
        {
            get => (byte)GetValue(BValueProperty);
            set => SetValue(BValueProperty, value);
        }


        public static void BValueChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker;
            if ((colorPicker = depObj as ColorPicker) == null) return;

            colorPicker.ReInitializeControl(ChangeType.RGBA, (byte)args.NewValue);
        }

        public byte AValue
        {
            get => (byte)GetValue(AValueProperty);

            set => SetValue(AValueProperty, value);
        }

        /// <summary>
        /// Converts the percentage to a byte by truncation. For example, 100 → 255.0 → 255, and 50
        /// → 127.5 → 127. It assumes AValue stays within 0..100.
        /// </summary>
        public byte RealAValue
        {
            get => (byte)((AValue * 255) / 100.0);
        }

        /// <summary>
        /// Every RGBA change, alpha included, rebuilds CurrentColor from all four component
        /// properties.
        /// </summary>
        public static void AValueChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker;
            if ((colorPicker = depObj as ColorPicker) == null) return;

            colorPicker.ReInitializeControl(ChangeType.RGBA, (byte)args.NewValue);
        }




        /// <summary>
        /// Polls the mouse while the eyedropper is active. OnEyeDrop sets its interval to 10 ms,
        /// and timer_Tick stops it on either mouse button.
        /// </summary>
        public DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// A 20×20 bordered popup that previews the color under the cursor. It is created the first
        /// time the eyedropper is used on this instance.
        /// </summary>
        private Popup colorTip = null;


        /// <summary>
        /// Tile mode and stretch for image brushes. Changes are applied in place to the current
        /// ImageBrush, and they are used again when a new ImageBrush is built.
        /// </summary>
        public static DependencyProperty TileModeIBProperty = DependencyProperty.Register("TileModeIB", typeof(TileMode), typeof(ColorPicker), new PropertyMetadata(TileMode.None, TileModeChanged));
        public static DependencyProperty StretchIBProperty = DependencyProperty.Register("StretchIB", typeof(Stretch), typeof(ColorPicker), new PropertyMetadata(Stretch.Fill, StretchChanged));


        private static void TileModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorPicker colorPicker;
            if ((colorPicker = d as ColorPicker) == null) return;

            colorPicker.ReInitializeControl(ChangeType.ImageProperties, e.NewValue);
        }

        public TileMode TileModeIB
        {
            get => (TileMode)GetValue(TileModeIBProperty);
            set => SetValue(TileModeIBProperty, value);
        }


        private static void StretchChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorPicker colorPicker;
            if ((colorPicker = d as ColorPicker) == null) return;
            colorPicker.ReInitializeControl(ChangeType.ImageProperties, e.NewValue);
        }

        public Stretch StretchIB
        {
            get => (Stretch)GetValue(StretchIBProperty);
            set => SetValue(StretchIBProperty, value);
        }

        /// <summary>
        /// A new path builds an ImageBrush in the ImageProperties branch. The image mode resets it
        /// to empty when switching over from a non-image brush.
        /// </summary>
        public static DependencyProperty ImageFilePathProperty = DependencyProperty.Register("ImageFilePath", typeof(string), typeof(ColorPicker), new FrameworkPropertyMetadata(string.Empty, ImageFilePathChanged));

        public string ImageFilePath
        {
            get => (string)GetValue(ImageFilePathProperty);
            set => SetValue(ImageFilePathProperty, value);
        }

        public static void ImageFilePathChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker;
            if ((colorPicker = depObj as ColorPicker) == null) return;

            colorPicker.ReInitializeControl(ChangeType.ImageProperties, (string)args.NewValue);
        }

        /// <summary>
        /// Mode flags, with solid as the default. ReInitializeControl sets the matching flag to
        /// true when a brush of that kind arrives, and OnAddNewThumb refuses new thumbs while solid
        /// or image mode is pressed.
        /// </summary>
        public static DependencyProperty IsSolidPressedProperty = DependencyProperty.Register("IsSolidPressed", typeof(bool), typeof(ColorPicker), new PropertyMetadata(true, IsSolidPressedChanged));

        public bool IsSolidPressed
        {
            get => (bool)GetValue(IsSolidPressedProperty);
            set => SetValue(IsSolidPressedProperty, value);
        }

        public static void IsSolidPressedChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker;
            if ((colorPicker = depObj as ColorPicker) == null || (bool)args.NewValue == false) return;
        }

        public static DependencyProperty IsVerticalPressedProperty = DependencyProperty.Register("IsVerticalPressed", typeof(bool), typeof(ColorPicker), new PropertyMetadata(false, IsVerticalPressedChanged));

        public bool IsVerticalPressed
        {
            get => (bool)GetValue(IsVerticalPressedProperty);
            set => SetValue(IsVerticalPressedProperty, value);
        }

        public static void IsVerticalPressedChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker;
            if ((colorPicker = depObj as ColorPicker) == null || (bool)args.NewValue == false) return;
        }

        public static DependencyProperty IsLinearPressedProperty = DependencyProperty.Register("IsLinearPressed", typeof(bool), typeof(ColorPicker), new PropertyMetadata(false, IsLinearPressedChanged));

        public bool IsLinearPressed
        {
            get => (bool)GetValue(IsLinearPressedProperty);
            set => SetValue(IsLinearPressedProperty, value);
        }

        public static void IsLinearPressedChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker;
            if ((colorPicker = depObj as ColorPicker) == null || (bool)args.NewValue == false) return;
        }

        public static DependencyProperty IsRadialPressedProperty = DependencyProperty.Register("IsRadialPressed", typeof(bool), typeof(ColorPicker), new PropertyMetadata(false, IsRadialPressedChanged));

        public bool IsRadialPressed
        {
            get => (bool)GetValue(IsRadialPressedProperty);
            set => SetValue(IsRadialPressedProperty, value);
        }

        public static void IsRadialPressedChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            ColorPicker colorPicker;
            if ((colorPicker = depObj as ColorPicker) == null || (bool)args.NewValue == false) return;
        }

        public static DependencyProperty IsImagePressedProperty = DependencyProperty.Register("IsImagePressed", typeof(bool), typeof(ColorPicker), new PropertyMetadata(false));

        public bool IsImagePressed
        {
            get => (bool)GetValue(IsImagePressedProperty);
            set => SetValue(IsImagePressedProperty, value);
        }







        /// <summary>
        /// Static snapshot of the whole virtual screen, taken when the eyedropper starts.
        /// timer_Tick samples single pixels from it.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapSource screenimage = null;
        /// <summary>
        /// Releases the GDI bitmap handle returned by Bitmap.GetHbitmap.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        /// <summary>
        /// Buffer that receives the sampled pixel. It is reallocated on every tick in which the
        /// mouse moves.
        /// </summary>
        private static byte[] pixels;
        /// <summary>
        /// Last cursor position in device-independent units. A tick with no movement skips
        /// sampling.
        /// </summary>
        private static Point? previousposition = null;
        /// <summary>
        /// Last color sampled under the cursor. A left click commits it to CurrentColor.
        /// </summary>
        public static Color EyeDropColor;
        /// <summary>
        /// True from the moment OnEyeDrop starts the timer until a mouse click in timer_Tick ends
        /// picking.
        /// </summary>
        public static DependencyProperty ineyedropmodeProperty = DependencyProperty.Register("ineyedropmode", typeof(bool), typeof(ColorPicker), new FrameworkPropertyMetadata(false));

        public bool ineyedropmode
        {
            get => (bool)GetValue(ineyedropmodeProperty);
            set => SetValue(ineyedropmodeProperty, value);
        }



        /// <summary>
        /// Get user data directory
        /// </summary>
        private static string m_userDataDirectory = null;
        /// <summary>
        /// Resolved once to the roaming ApplicationData folder, which is created if missing, and
        /// then cached. The first read happens inside the static constructor.
        /// </summary>
        public static string UserDataDirectory
        {
            get
            {
                if (string.IsNullOrEmpty(m_userDataDirectory))
                {
                    //Use application data folder
                    m_userDataDirectory = createDirIfNotExists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
                }
                return m_userDataDirectory;
            }
        }

        /// <summary>
        /// Swatch brushes in file order. An entry that cannot be parsed becomes a white brush, so
        /// indexes still line up with the swatch buttons.
        /// </summary>
        private static List<Brush> BrushesFromXML = new List<Brush>();

        /// <summary>
        /// Set by the static constructor and cleared by the first Loaded event that finds the
        /// swatch grid. Because it is static, only that first instance copies the stored brushes
        /// onto its swatches.
        /// </summary>
        private static bool IsFirstLoad = false;

        /// <summary>
        /// The field is named ShowBorderProperty, but the property is registered as HideBorder, and
        /// that is the name bindings use.
        /// </summary>
        public static readonly DependencyProperty ShowBorderProperty = DependencyProperty.Register(
            nameof(HideBorder), typeof(bool), typeof(ColorPicker), new PropertyMetadata());

        public bool HideBorder
        {
            get => (bool)GetValue(ShowBorderProperty);
            set => SetValue(ShowBorderProperty, value);
        }

        public static bool IsRightClick = false;

        /// <summary>
        /// Runs once per application domain before first use. It loads stored swatch brushes, arms
        /// the first-load flag, registers class-level command bindings and fills the shared swatch
        /// list with ten default buttons.
        /// </summary>
        static ColorPicker()
        {
            LoadBrushesFromXML();
            IsFirstLoad = true;

            InitializeCommands();

            CustomColors = new ObservableCollection<CustomColorButton>();

            if(CustomColors.Count == 0)
            {
                for(int i = 0; i < 10; i++)
                CustomColors.Add(new CustomColorButton());
            }


        }
        public ColorPicker()
        {
            ThumbsCollection = new ObservableCollection<ThumbPart>();

            // Empty stops with a horizontal axis; stops are added by InitializeThumb.
            CanvasLinearBrush = new LinearGradientBrush(new GradientStopCollection(), new Point(0, 0.5), new Point(1, 0.5));
            Loaded += ColorPicker_Loaded;
            Unloaded += CP_unloaded;
        }

        /// <summary>
        /// Saves the swatches before unbinding the active one. ClearBinding removes the swatch's
        /// local Background, so saving afterwards would lose the brush it showed.
        /// </summary>
        private void CP_unloaded(object sender, RoutedEventArgs e)
        {
            SaveBrushesToXML();
            if(ActiveRadioButton != null)
            {
                BindingOperations.ClearBinding(ActiveRadioButton, BackgroundProperty);
                ActiveRadioButton.IsChecked = false;
                ActiveRadioButton = null;
            }


        }

        /// <summary>
        /// The first load applies the stored swatch brushes if the template supplied the swatch
        /// grid. Every load then records the host window's HwndSource for the eyedropper.
        /// </summary>
        private void ColorPicker_Loaded(object sender, RoutedEventArgs e)
        {
            //Apply the brushes loaded from file on the first load
            if(IsFirstLoad && m_CustomColors != null)
            {               
                SetCustomsColors();
                IsFirstLoad = false;
            }


            WindowInteropHelper helper = new WindowInteropHelper(Window.GetWindow(this));
            // EnsureHandle creates the window handle if the window has not been shown yet, so
            // HwndSource.FromHwnd finds a source.
            hwndSource = HwndSource.FromHwnd(helper.EnsureHandle());

           

        }

        /// <summary>
        /// Runs every 10 ms while picking. It samples the snapshot under the cursor only when the
        /// cursor has moved, shows the sample in the popup, and reads the global mouse button state
        /// to finish: left commits the sample to CurrentColor, right cancels. Both restore the
        /// cursor and close the popup.
        /// </summary>
        public void timer_Tick(object sender, EventArgs e)
        {
            // TransformFromDevice maps device pixels to device-independent units. The converted
            // point is used only for movement detection; the sampling below uses raw device
            // coordinates.
            System.Windows.Media.Matrix toDevice = hwndSource.CompositionTarget.TransformFromDevice;
            System.Drawing.Point point = System.Windows.Forms.Control.MousePosition;
            Point mouse = toDevice.Transform(new Point(point.X, point.Y));
            if (previousposition == null || previousposition.Value != mouse)
            {
                if (screenimage != null)
                {

                    // Bytes per row rounded up to whole bytes. For example, a 4480-pixel-wide
                    // 32-bit image gives (4480·32+7)/8 = 17920.
                    int stride = (screenimage.PixelWidth * screenimage.Format.BitsPerPixel + 7) / 8;
                    pixels = new byte[screenimage.PixelHeight * stride];
                    // The snapshot is in device pixels and starts at the virtual screen's top left.
                    Int32Rect rect = new Int32Rect(point.X - System.Windows.Forms.SystemInformation.VirtualScreen.X, point.Y - System.Windows.Forms.SystemInformation.VirtualScreen.Y, 1, 1);
                    // A 1×1 rectangle writes just four bytes at the start of the buffer. For
                    // example, with a left monitor at X = −1920 the virtual screen starts at
                    // −1920, so cursor X −1000 reads column 920.
                    screenimage.CopyPixels(rect, pixels, stride, 0);
                    // Reads the four bytes as blue, green, red, alpha and reorders them for
                    // FromArgb.
                    EyeDropColor = Color.FromArgb(pixels[3], pixels[2], pixels[1], pixels[0]);

                    colorTip.Visibility = Visibility.Visible;
                    colorTip.HorizontalOffset = point.X;
                    colorTip.VerticalOffset = point.Y;
                    ((System.Windows.Controls.Border)colorTip.Child).Background = new SolidColorBrush(EyeDropColor);

                }
            }

            //Left click (set)
            if (System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Left)
            {

                // Stopping first keeps later ticks from running after the color is committed.
                // Setting CurrentColor then recolors through the Color branch of
                // ReInitializeControl.
                timer.Stop();
                ineyedropmode = false;
                colorTip.IsOpen = false;
                CurrentColor = EyeDropColor;
                Mouse.OverrideCursor = null;

            }
            //Right click (reset eyedropper)
            if (System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Right)
            {
                // Cancels picking and leaves CurrentColor as it was.
                timer.Stop();
                colorTip.IsOpen = false;
                ineyedropmode = false;
                Mouse.OverrideCursor = null;
            }


            // Updated on every tick, including those that end picking.
            previousposition = mouse;
        }


        /// <summary>
        /// Converts RGB to HSV and moves the hue slider and the square's point to match. Alpha is
        /// ignored. For example, (255,128,0): max 255, delta 255, S = 1, H = 128/255·60 ≈ 30.1. The
        /// slider becomes (360 − 30.1)·1530/360 ≈ 1402 and the point becomes (200, 0); slider 1402
        /// maps back to (255,128,0) in CalculateCanvasIdealColor.
        /// </summary>
        private void ConvertColorToPos(Color newcolor)
        {
            int R = newcolor.R;
            int G = newcolor.G;
            int B = newcolor.B;
            double delta, min;
            double H = 0, S;
            double max = min = 0;

            min = Math.Min(Math.Min(R, G), B);
            max = Math.Max(Math.Max(R, G), B);
            delta = max - min;

            // Black has max 0. Treating its saturation as 0 avoids dividing by zero.
            if (max == 0)
            {
                //if R = G = B = 0 then S = 0 
                S = 0;
            }
            else
                S = delta / max;

            // Grays have no hue. H = 0 puts the slider at 1530, which is red, the same as 0.
            if (S == 0)
                H = 0;
            else
            {
                // Each branch measures hue from the dominant channel's sector: red near 0, green
                // near 2 and blue near 4, in 60° units. A negative result wraps by adding 360.
                if (R == max)
                    H = (G - B) / delta;
                else if (G == max)
                    H = 2 + (B - R) / delta;
                else if (B == max)
                    H = 4 + (R - G) / delta;

                H *= 60;
                if (H < 0)
                    H += 360;
            }
            // The hue axis is reversed to match the slider, and Convert.ToInt32 rounds to the
            // nearest integer, with ties going to the even value.
            ColorSliderValue = Convert.ToInt32((360 - H) * 1530 / 360);
            // Y = 0 is full brightness. For example, max 128 gives Y = (1 − 128/255)·200 ≈ 99.6.
            ThumbLocation = new Point(S * 200, (1 - max / 255) * 200);
        }

        public static RoutedCommand AddNewThumb { get; set; }
        public static RoutedCommand EyeDrop { get; set; }

        public static RoutedCommand AddImage { get; set; }
        public static RoutedCommand ValueChangedCommand { get; set; }

        public static RoutedCommand PickDefinedBrush { get; set; }

        public static RoutedCommand KeyDownAdditionalEvent { get; set; }

        public static RoutedCommand DoSolid { get; set; }
        public static RoutedCommand DoLinear { get; set; }
        public static RoutedCommand DoVertical { get; set; }
        public static RoutedCommand DoRadial { get; set; }
        public static RoutedCommand DoImage { get; set; }

        /// <summary>
        /// Adds a stop where the gradient strip was clicked. The command parameter must be the
        /// click's MouseButtonEventArgs; the click X within the strip becomes the thumb's left
        /// position and offset X·0.005, and the new stop takes CurrentColor.
        /// </summary>
        public static void OnAddNewThumb(object sender, ExecutedRoutedEventArgs e)
        {
            //Defining the same controltemplate where the command was called
            ColorPicker colorpicker;
            if ((colorpicker = sender as ColorPicker) == null) return;
            if (e.Parameter is MouseButtonEventArgs && !colorpicker.IsSolidPressed && !colorpicker.IsImagePressed)
            {

                MouseButtonEventArgs args = (MouseButtonEventArgs)e.Parameter;
                colorpicker.InitializeThumb(args.GetPosition(colorpicker.m_GradientStopDeatils).X, colorpicker.CurrentColor);
            }
        }

        /// <summary>
        /// Starts the eyedropper. It snapshots all screens into one bitmap, opens the preview
        /// popup, sets an application-wide cursor and starts the 10 ms polling timer.
        /// </summary>
        public static void OnEyeDrop(object sender, ExecutedRoutedEventArgs e)
        {
            //Defining the same controltemplate where the command was called
            ColorPicker colorpicker;
            if ((colorpicker = sender as ColorPicker) == null) return;

            //Nested integer bounds
            int all_screens_min_X = System.Windows.Forms.Screen.AllScreens.Min(screen => screen.Bounds.X);
            int all_screens_min_Y = System.Windows.Forms.Screen.AllScreens.Min(screen => screen.Bounds.Y);
            int all_screens_max_right = System.Windows.Forms.Screen.AllScreens.Max(screen => screen.Bounds.X + screen.Bounds.Width);
            int all_screens_max_bottom = System.Windows.Forms.Screen.AllScreens.Max(screen => screen.Bounds.Y + screen.Bounds.Height);

            int total_width = all_screens_max_right - all_screens_min_X;
            int total_height = all_screens_max_bottom - all_screens_min_Y;
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(total_width, total_height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
            {
                // Copies from the top-left of the union to (0,0) of the bitmap, so snapshot
                // coordinates are screen coordinates minus the virtual screen origin.
                g.CopyFromScreen(all_screens_min_X, all_screens_min_Y, 0, 0,
                                   new System.Drawing.Size(total_width, total_height));
                IntPtr hBitmap = bitmap.GetHbitmap();
                screenimage = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                DeleteObject(hBitmap);   // the snapshot holds its own copy of the pixels
            }

            // The popup is created once per instance and reused on later picks.
            if (colorpicker.colorTip == null)
            {
                colorpicker.colorTip = new Popup();
                colorpicker.colorTip.Height = 20;
                colorpicker.colorTip.Width = 20;
                Border border = new Border();
                border.BorderBrush = new SolidColorBrush(Colors.Black);
                border.BorderThickness = new Thickness(1);
                colorpicker.colorTip.Child = border;
            }

            colorpicker.colorTip.IsOpen = true;

            Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("GALVETIX.Controls.Resources.Images.eyedropper3.cur");
            // Mouse.OverrideCursor applies to the whole application until timer_Tick sets it back
            // to null.
            Mouse.OverrideCursor = new System.Windows.Input.Cursor(stream);

            colorpicker.timer.Tick += new EventHandler(colorpicker.timer_Tick);
            colorpicker.timer.Interval = TimeSpan.FromMilliseconds(10);
            colorpicker.timer.Start();
            colorpicker.ineyedropmode = true;

        }

        /// <summary>
        /// Shows a file dialog. A chosen file is stored in ImageFilePath, whose callback builds the
        /// ImageBrush; a cancelled dialog changes nothing.
        /// </summary>
        public static void OnAddImage(object sender, ExecutedRoutedEventArgs e)
        {
            ColorPicker colorpicker;
            if ((colorpicker = sender as ColorPicker) == null) return;

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Image Files (*.png *.jpg *.bmp) |*.png; *.jpg; *.bmp|All Files(*.*) |*.*";

            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();


            // Use the selected file as the image source
            if (result == true)
            {
                string filename = dlg.FileName;
                colorpicker.ImageFilePath = filename;
            }
        }

        /// <summary>
        /// Clamps the component text boxes after an edit. The original source must be a TextBox
        /// named Rcolor, Gcolor, Bcolor or Acolor. Empty text or a value above the limit sets that
        /// property to its maximum: for example "300" in Rcolor gives RValue 255, and "150" in
        /// Acolor gives AValue 100. Values within range are left alone here.
        /// </summary>
        public static void OnValueChangedCommand(object sender, ExecutedRoutedEventArgs e)
        {
            //Defining the same controltemplate where the command was called
            ColorPicker colorpicker;
            if ((colorpicker = sender as ColorPicker) == null) return;

            // Marked handled so the routed command does not travel further up the tree.
            e.Handled = true;
            System.Windows.Controls.TextBox tb = (System.Windows.Controls.TextBox)e.OriginalSource;
            if (tb == null) return;
            if ((tb.Text == "" || Convert.ToInt32(tb.Text) > 255) && tb.Name != "Acolor")
            {
                if (tb.Name == "Rcolor") colorpicker.RValue = 255;
                else if (tb.Name == "Gcolor") colorpicker.GValue = 255;
                else if (tb.Name == "Bcolor") colorpicker.BValue = 255;
            }
            else if ((tb.Text == "" || Convert.ToInt32(tb.Text) > 100) && tb.Name == "Acolor")
            {
                colorpicker.AValue = 100;
            }


        }




        /// <summary>
        /// Selects a swatch and makes it track the brush being edited. Tag "main" always rebinds.
        /// Tag "Additional" toggles: clicking the active swatch again detaches it. Any previously
        /// active swatch is unbound and keeps the current brush as its own Background.
        /// </summary>
        public static void OnPickDefinedBrush(object sender, ExecutedRoutedEventArgs e)
        {
            //Defining the same controltemplate where the command was called
            ColorPicker colorpicker = sender as ColorPicker;
            RadioButton rb = e.OriginalSource as RadioButton;

            if (colorpicker == null || rb == null) return;

            if (rb.Tag.ToString() == "main")
            {

                if (ActiveRadioButton != null)
                {
                    BindingOperations.ClearBinding(ActiveRadioButton, BackgroundProperty);
                    // ClearBinding drops the bound Background. Assigning CurrentBrush afterwards
                    // leaves the swatch showing the brush it had while bound.
                    ActiveRadioButton.Background = colorpicker.CurrentBrush;
                    ActiveRadioButton = null;
                    
                }
                ActiveRadioButton = rb;
                // The swatch's brush becomes CurrentBrush before the binding exists. A two-way
                // binding pushes the source into the target when it is set, so binding first would
                // overwrite the swatch with the old CurrentBrush.
                colorpicker.CurrentBrush = rb.Background;
                Binding bindMyVariable = new Binding()
                {
                    Source = colorpicker,
                    Path = new PropertyPath(CurrentBrushProperty),
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                BindingOperations.SetBinding(rb, Control.BackgroundProperty, bindMyVariable);
            }
            else if (rb.Tag.ToString() == "Additional")
            {
                // A second click on the active swatch unbinds it, keeps its brush and unchecks it,
                // so no swatch follows edits afterwards.
                if (rb == ActiveRadioButton)
                {
                    BindingOperations.ClearBinding(rb, BackgroundProperty);
                    ActiveRadioButton.Background = colorpicker.CurrentBrush;
                    rb.IsChecked = false;
                    ActiveRadioButton = null;

                }
                else
                {
                    if (ActiveRadioButton != null)
                    {
                        BindingOperations.ClearBinding(ActiveRadioButton, BackgroundProperty);
                        ActiveRadioButton.Background = colorpicker.CurrentBrush;
                    }
                    ActiveRadioButton = rb;
                    colorpicker.CurrentBrush = rb.Background;
                    Binding bindMyVariable = new Binding() { Source = colorpicker, Path = new PropertyPath(CurrentBrushProperty), Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
                    BindingOperations.SetBinding(rb, Control.BackgroundProperty, bindMyVariable);
                }
            }



        }
                    
        /// <summary>
        /// Resets to white the swatch model that shares the Radio value of the radio button's data
        /// context. The radio button's DataContext must be a CustomColorButton.
        /// </summary>
        private static void OnKeyDownAdditionalEvent(object sender, ExecutedRoutedEventArgs e)
        {
            ColorPicker colorpicker = sender as ColorPicker;
            RadioButton rb = e.OriginalSource as RadioButton;

            if (colorpicker == null || rb == null) return;

                    foreach(var button in CustomColors)
                    {
                        if (button.Radio == (rb.DataContext as CustomColorButton).Radio)
                            button.CustomColor = Brushes.White;
                    }




        }

        /// <summary>
        /// The five mode commands pass a mode name to the Brush branch, which switches the kind of
        /// CurrentBrush while keeping existing stops where possible.
        /// </summary>
        public static void OnDoSolid(object sender, ExecutedRoutedEventArgs e)
        {
            //Defining the same controltemplate where the command was called
            ColorPicker colorpicker;
            if ((colorpicker = sender as ColorPicker) == null) return;

            colorpicker.ReInitializeControl(ChangeType.Brush, "Solid");
        }

        public static void OnDoLinear(object sender, ExecutedRoutedEventArgs e)
        {
            //Defining the same controltemplate where the command was called
            ColorPicker colorpicker;
            if ((colorpicker = sender as ColorPicker) == null) return;

            colorpicker.ReInitializeControl(ChangeType.Brush, "Linear");
        }

        public static void OnDoVertical(object sender, ExecutedRoutedEventArgs e)
        {
            //Defining the same controltemplate where the command was called
            ColorPicker colorpicker;
            if ((colorpicker = sender as ColorPicker) == null) return;

            colorpicker.ReInitializeControl(ChangeType.Brush, "Vertical");
        }

        public static void OnDoRadial(object sender, ExecutedRoutedEventArgs e)
        {
            //Defining the same controltemplate where the command was called
            ColorPicker colorpicker;
            if ((colorpicker = sender as ColorPicker) == null) return;

            colorpicker.ReInitializeControl(ChangeType.Brush, "Radial");
        }

        public static void OnDoImage(object sender, ExecutedRoutedEventArgs e)
        {
            //Defining the same controltemplate where the command was called
            ColorPicker colorpicker;
            if ((colorpicker = sender as ColorPicker) == null) return;

            colorpicker.ReInitializeControl(ChangeType.Brush, "Image");
        }



        /// <summary>
        /// Class command bindings make every ColorPicker handle these commands when they are raised
        /// from inside its template. The handlers receive the ColorPicker as sender.
        /// </summary>
        private static void InitializeCommands()
        {


            AddNewThumb = new RoutedCommand("AddNewThumb", typeof(ColorPicker));
            CommandManager.RegisterClassCommandBinding(typeof(ColorPicker), new CommandBinding(AddNewThumb, OnAddNewThumb));

            PickDefinedBrush = new RoutedCommand("PickDefinedBrush", typeof(ColorPicker));
            CommandManager.RegisterClassCommandBinding(typeof(ColorPicker), new CommandBinding(PickDefinedBrush, OnPickDefinedBrush));

            KeyDownAdditionalEvent = new RoutedCommand("KeyDownAdditionalEvent", typeof(ColorPicker));
            CommandManager.RegisterClassCommandBinding(typeof(ColorPicker), new CommandBinding(KeyDownAdditionalEvent, OnKeyDownAdditionalEvent));

            EyeDrop = new RoutedCommand("EyeDrop", typeof(ColorPicker));
            CommandManager.RegisterClassCommandBinding(typeof(ColorPicker), new CommandBinding(EyeDrop, OnEyeDrop));

            AddImage = new RoutedCommand("AddImage", typeof(ColorPicker));
            CommandManager.RegisterClassCommandBinding(typeof(ColorPicker), new CommandBinding(AddImage, OnAddImage));


            ValueChangedCommand = new RoutedCommand("ValueChangedCommand", typeof(ColorPicker));
            CommandManager.RegisterClassCommandBinding(typeof(ColorPicker), new CommandBinding(ValueChangedCommand, OnValueChangedCommand));



            DoSolid = new RoutedCommand("DoSolid", typeof(ColorPicker));
            CommandManager.RegisterClassCommandBinding(typeof(ColorPicker), new CommandBinding(DoSolid, OnDoSolid));

            DoLinear = new RoutedCommand("DoLinear", typeof(ColorPicker));
            CommandManager.RegisterClassCommandBinding(typeof(ColorPicker), new CommandBinding(DoLinear, OnDoLinear));

            DoVertical = new RoutedCommand("DoVertical", typeof(ColorPicker));
            CommandManager.RegisterClassCommandBinding(typeof(ColorPicker), new CommandBinding(DoVertical, OnDoVertical));

            DoRadial = new RoutedCommand("DoRadial", typeof(ColorPicker));
            CommandManager.RegisterClassCommandBinding(typeof(ColorPicker), new CommandBinding(DoRadial, OnDoRadial));

            DoImage = new RoutedCommand("DoImage", typeof(ColorPicker));
            CommandManager.RegisterClassCommandBinding(typeof(ColorPicker), new CommandBinding(DoImage, OnDoImage));





        }

        /// <summary>
        /// Creates two default stops, white at offset 0 and the current color at offset 1 (x = 200
        /// × 0.005). The color is captured first because InitializeThumb(0, White) sets
        /// CurrentColor to white.
        /// </summary>
        private void InitThumbStopsAsDefault()
        {
            //Initialize ThumbsCollection (default as 0 and 1 offset)
            Color currentColor = CurrentColor;
            ((LinearGradientBrush)CanvasLinearBrush).GradientStops.Clear();
            InitializeThumb(0, Colors.White);
            InitializeThumb(200, currentColor);
        }


        /// <summary>
        /// Maps the slider to a fully saturated color, with one channel ramping per 255-wide
        /// segment. For example, 600 lies in 511..765, so G = 255 − (765 − 600) = 90, giving
        /// (0,90,255). A value outside 0..1530 yields red and logs a warning.
        /// </summary>
        private void CalculateCanvasIdealColor(int IntSliderValue)
        {

            if (IntSliderValue >= 0 && IntSliderValue <= 255)
            {
                CanvasIdealColor = Color.FromArgb(255, 255, 0, (byte)IntSliderValue);
            }
            else if (IntSliderValue > 255 && IntSliderValue <= 510)
            {
                CanvasIdealColor = Color.FromArgb(255, (byte)(510 - IntSliderValue), 0, 255);
            }
            else if (IntSliderValue > 510 && IntSliderValue <= 765)
            {
                CanvasIdealColor = Color.FromArgb(255, 0, (byte)(255 - (765 - IntSliderValue)), 255);
            }
            else if (IntSliderValue > 765 && IntSliderValue <= 1020)
            {
                CanvasIdealColor = Color.FromArgb(255, 0, 255, (byte)(1020 - IntSliderValue));
            }
            else if (IntSliderValue > 1020 && IntSliderValue <= 1275)
            {
                CanvasIdealColor = Color.FromArgb(255, (byte)(IntSliderValue - 1020), 255, 0);
            }
            else if (IntSliderValue > 1275 && IntSliderValue <= 1530)
            {
                CanvasIdealColor = Color.FromArgb(255, 255, (byte)(1530 - IntSliderValue), 0);
            }
            else
            {
                CanvasIdealColor = Color.FromArgb(255, 255, 0, 0);
                GALVETIX.Common.Base.Logger.WriteLog(LogSeverity.Warn, "Invalid ColorSliderValue");
            }

        }

        /// <summary>
        /// Converts HSV to RGB using the square point for saturation and value and the slider for
        /// hue. For example, slider 1402 gives 1402/1530·360 ≈ 329.9, rounded to 330, so H = 30 and
        /// H/60 = 0.5 (sector 0, f = 0.5). At point (200,0), S = V = 1, p = 0 and t = 0.5, so the
        /// color is (255,127,0), since 127.5 truncates. Alpha comes from RealAValue.
        /// </summary>
        private void SetCurrentColor(Point newLocation)
        {
            double x = newLocation.X / 200;
            double y = newLocation.Y / 200;

            double R = 0;
            double G = 0;
            double B = 0;

            double H = 360 - Math.Round((double)ColorSliderValue / 1530 * 360);
            double S = x;
            double V = 1 - y;

            // With zero saturation all channels equal the value, giving gray, and hue does not
            // matter.
            if (S == 0)
            {
                R = V;
                G = V;
                B = V;
            }
            else
            {
                // Slider 0 gives H = 360, which is folded to 0 so the sector index stays within
                // 0..5.
                if (H == 360)
                    H = 0;
                else
                    H /= 60;

                int i = (int)Math.Truncate(H);
                double f = H - i;

                double p = V * (1 - S);
                double q = V * (1 - S * f);
                double t = V * (1 - S * (1 - f));

                switch (i)
                {
                    case 0:
                        R = V;
                        G = t;
                        B = p;
                        break;
                    case 1:
                        R = q;
                        G = V;
                        B = p;
                        break;
                    case 2:
                        R = p;
                        G = V;
                        B = t;
                        break;
                    case 3:
                        R = p;
                        G = q;
                        B = V;
                        break;
                    case 4:
                        R = t;
                        G = p;
                        B = V;
                        break;
                    default:
                        R = V;
                        G = p;
                        B = q;
                        break;
                }
            }

            // Channel values are truncated, not rounded, when converted to bytes.
            CurrentColor = System.Windows.Media.Color.FromArgb(RealAValue, (byte)(R * 255), (byte)(G * 255), (byte)(B * 255));
        }


        /// <summary>
        /// Pushes a color into the four component properties. Alpha is turned back into a
        /// percentage by truncation, for example 128 → 50.19 → 50. Inside a ReInitializeControl
        /// pass, the callbacks these writes trigger are dropped by the guard.
        /// </summary>
        private void SetRGBAbyColor(Color color)
        {
            RValue = color.R;
            GValue = color.G;
            BValue = color.B;
            AValue = (byte)(color.A / 255.0 * 100);
        }


        

        /// <summary>
        /// Creates a thumb at strip position x (0..200), gives it a stop at offset x·0.005 with the
        /// given color, and makes it the active, focused thumb. The stop is added to the preview
        /// brush and to CurrentBrush when that is a gradient. It then sets CurrentColor, the
        /// slider, the point and the RGBA values from the color.
        /// </summary>
        private void InitializeThumb(double x, Color newColor)
        {
            //Create new ThumbPart
            ThumbPart thumb = new ThumbPart();
            thumb.Focusable = true;
            // Applies the template before the thumb is shown, so its template parts exist when
            // ThumbColor is set below.
            thumb.ApplyTemplate();
            Canvas.SetLeft(thumb, x);
            Canvas.SetTop(thumb, 5);


            thumb.AddHandler(ThumbPart.PreviewMouseLeftButtonDownEvent, new RoutedEventHandler(ThumbMouseDown));
            // Passing true also receives MouseMove events that were already handled, so drags
            // still reach MoveThumb.
            thumb.AddHandler(ThumbPart.MouseMoveEvent, new MouseEventHandler(MoveThumb), true);
            thumb.AddHandler(ThumbPart.PreviewMouseRightButtonDownEvent, new RoutedEventHandler(DeleteThumb));



            thumb.ThumbColor = newColor;


            ThumbsCollection.Add(thumb);
            InvalidateVisual();


            ActiveThumb = thumb;
            FocusManager.SetFocusedElement(this, ActiveThumb);


            //Add link to CanvasThumbStopsCollection
            GradientStop gradientStop = new GradientStop(newColor, 0.005 * x);
            ((LinearGradientBrush)CanvasLinearBrush).GradientStops.Add(gradientStop);
            // A new thumb is a new key, so Add cannot meet a duplicate here.
            ThumbStopsCollection.Add(thumb, gradientStop);
            // Outside a ReInitializeControl pass this raises the Color branch. Inside one, for
            // example while the mode rebuilds thumbs, it is dropped, which is why the position and
            // RGBA values are also set directly below.
            CurrentColor = newColor;

            ConvertColorToPos(newColor);
            SetRGBAbyColor(CurrentColor);

            if (CurrentBrush is LinearGradientBrush)
                ((LinearGradientBrush)CurrentBrush).GradientStops.Add(gradientStop);
            else if (CurrentBrush is RadialGradientBrush)
                ((RadialGradientBrush)CurrentBrush).GradientStops.Add(gradientStop);






        }

        /// <summary>
        /// Removes a stop on right click. The thumb and its stop leave the strip, the map, the
        /// preview and CurrentBrush. With one stop left the brush collapses to a solid color;
        /// otherwise the gradient is rebuilt.
        /// </summary>
        private void DeleteThumb(object sender, RoutedEventArgs e)
        {
            ThumbPart thumb;
            if ((thumb = sender as ThumbPart) == null) return;

            //Delete thumb handlers
            thumb.RemoveHandler(ThumbPart.PreviewMouseLeftButtonDownEvent, new RoutedEventHandler(ThumbMouseDown));
            thumb.RemoveHandler(ThumbPart.MouseMoveEvent, new MouseEventHandler(MoveThumb));
            thumb.RemoveHandler(ThumbPart.PreviewMouseRightButtonDownEvent, new RoutedEventHandler(DeleteThumb));

            ThumbsCollection.Remove(thumb);

            GradientStop gradientStop = new GradientStop();
            if (ThumbStopsCollection.TryGetValue(thumb, out gradientStop))
            {
                ((LinearGradientBrush)CanvasLinearBrush).GradientStops.Remove(gradientStop);
                if (CurrentBrush is LinearGradientBrush)
                    ((LinearGradientBrush)CurrentBrush).GradientStops.Remove(gradientStop);
                else if (CurrentBrush is RadialGradientBrush)
                    ((RadialGradientBrush)CurrentBrush).GradientStops.Remove(gradientStop);
            }
            ThumbStopsCollection.Remove(thumb);


            // A single remaining stop becomes a SolidColorBrush of its color. The CurrentBrush
            // callback then switches the editor to solid mode and clears the last thumb.
            if (ThumbStopsCollection.Count == 1)
            {
                CurrentBrush = new SolidColorBrush(ThumbStopsCollection.Values.ElementAt(0).Color);
            }
            else
            {
                // Rebuilds thumbs and CurrentBrush from the stops that remain, keeping the
                // gradient's orientation.
                ReInitializeControl(ChangeType.DeleteGradientThumb, null);
            }




        }

        /// <summary>
        /// Drags the active thumb along the strip while the left button is held. Positions outside
        /// 0..200 are ignored rather than clamped. For example, X = 150 sets the offset to 0.75.
        /// Because the stop instance is shared, both the preview and CurrentBrush update without a
        /// new brush.
        /// </summary>
        private void MoveThumb(object sender, MouseEventArgs e)
        {
            ThumbPart thumb;
            if ((thumb = sender as ThumbPart) == null) return;


            //The condition is fulfilled when mouse button is clicked opposite to the control
            if (e.LeftButton == MouseButtonState.Pressed && e.MouseDevice.Target is Thumb && m_GradientStopDeatils != null)
            {
                Point targetPoint = e.GetPosition(m_GradientStopDeatils);

                if (targetPoint.X >= 0 && targetPoint.X <= 200)
                {

                    // The thumb under the mouse must still be in the map; otherwise the move is
                    // logged and ignored.
                    if (!ThumbStopsCollection.ContainsKey(thumb))
                    {
                        GALVETIX.Common.Base.Logger.WriteLog(LogSeverity.Warn, "Collection doesn't contains item");
                        return;
                    }


                    GradientStop gradientStop = new GradientStop();

                    // The move is applied to ActiveThumb, which ThumbMouseDown sets on the
                    // preceding left press.
                    if (ThumbStopsCollection.TryGetValue(ActiveThumb, out gradientStop))
                    {
                        Canvas.SetLeft(ActiveThumb, targetPoint.X);
                        gradientStop.Offset = 0.005 * targetPoint.X;
                    }
                    else
                        GALVETIX.Common.Base.Logger.WriteLog(LogSeverity.Warn, "Can't find ColorThumb");
                }
            }

        }

        /// <summary>
        /// Runs on the preview left press, before any drag. It makes the thumb active and loads its
        /// stop's color into the editor.
        /// </summary>
        private void ThumbMouseDown(object sender, RoutedEventArgs e)
        {

            ThumbPart thumb;
            if ((thumb = sender as ThumbPart) == null) return;

            GradientStop gradientStop = new GradientStop();

            if (ThumbStopsCollection.TryGetValue(thumb, out gradientStop))
            {
                // This already sets CurrentColor inside the guarded pass. The assignment below
                // writes the same color again.
                ReInitializeControl(ChangeType.ActiveThumb, thumb);
                CurrentColor = gradientStop.Color;
            }
            else
                GALVETIX.Common.Base.Logger.WriteLog(LogSeverity.Warn, "ThumbCollection doesn't consist this thumb");
        }




        /// <summary>
        /// Applies one kind of change and brings the rest of the editor in line with it. The guard
        /// makes the first caller win: property writes made here re-enter through their callbacks
        /// and are dropped at once. For example, in the Color branch ConvertColorToPos moves the
        /// slider, and the slider callback still recalculates CanvasIdealColor but returns from
        /// here without recoloring.
        /// </summary>
        private void ReInitializeControl(ChangeType changeType, dynamic newValue)
        {
            if (IsAllowToModify == false) return;
            IsAllowToModify = false;

            switch (changeType)
            {
                // Order matters: slider and point first, then the active stop, then the solid
                // brush, then the RGBA values, all from the same CurrentColor.
                case ChangeType.Color:
                    ConvertColorToPos((Color)newValue);

                    if (ActiveThumb != null)
                    {
                        ActiveThumb.ThumbColor = CurrentColor;

                        GradientStop gradientStop = new GradientStop();
                        if (ThumbStopsCollection.TryGetValue(ActiveThumb, out gradientStop))
                        {
                            gradientStop.Color = CurrentColor;
                        }
                        else
                            GALVETIX.Common.Base.Logger.WriteLog(LogSeverity.Warn, "Can't find ColorThumb");

                    }

                    // A new SolidColorBrush instance is assigned so the change is reported, which
                    // updates the bound swatch and the matching custom color.
                    if (CurrentBrush is SolidColorBrush)
                        CurrentBrush = new SolidColorBrush(CurrentColor);


                    SetRGBAbyColor(CurrentColor);

                    break;

                case ChangeType.Brush:

                    // A string is a mode switch from a command. A Brush is an external or rebuilt
                    // brush whose stops must become thumbs.
                    if (newValue is string)
                    {
                        if (newValue == "Solid")
                        {
                            Color currentColor = CurrentColor;
                            // The brush is switched to solid before ClearCollection, so
                            // ClearCollection finds no gradient in CurrentBrush and leaves the old
                            // gradient's stops untouched.
                            this.CurrentBrush = new SolidColorBrush(CurrentColor);
                            ThumbStopsCollection.Clear();
                            ClearCollection();
                        }

                        else if (newValue == "Linear")
                        {
                            // Without existing stops, the gradient starts as white to the current
                            // color.
                            if (ThumbStopsCollection.Count == 0)
                            {
                                InitThumbStopsAsDefault();
                            }
                            else
                            {
                                // Existing stops are recreated rather than reused. The map is
                                // copied first because InitializeThumb adds to it while the copy
                                // is enumerated. For example, stops at offsets 0 and 1 come back
                                // as thumbs at x = 0 and x = 200 with new stop objects.
                                ClearCollection();
                                ((LinearGradientBrush)CanvasLinearBrush).GradientStops.Clear();
                                Dictionary<ThumbPart, GradientStop> dictionary = new Dictionary<ThumbPart, GradientStop>();

                                foreach (var item in ThumbStopsCollection)
                                {
                                    dictionary.Add(item.Key, item.Value);
                                }

                                ThumbStopsCollection.Clear();

                                foreach (var item in dictionary)
                                {
                                    InitializeThumb(item.Value.Offset * 200, item.Value.Color);
                                }
                            }

                            GradientStopCollection gradientstopcollection = new GradientStopCollection();
                            foreach (var item in ThumbStopsCollection)
                            {
                                gradientstopcollection.Add(item.Value);
                            }

                            // Start point (0,0.5) marks a horizontal gradient. The Brush branch
                            // and DeleteGradientThumb test this exact point to tell horizontal
                            // from vertical.
                            this.CurrentBrush = new LinearGradientBrush(gradientstopcollection, new Point(0, 0.5), new Point(1, 0.5));
                        }
                        else if (newValue == "Vertical")
                        {
                            if (ThumbStopsCollection.Count == 0)
                            {
                                InitThumbStopsAsDefault();
                            }
                            else
                            {
                                ClearCollection();
                                ((LinearGradientBrush)CanvasLinearBrush).GradientStops.Clear();
                                Dictionary<ThumbPart, GradientStop> dictionary = new Dictionary<ThumbPart, GradientStop>();

                                foreach (var item in ThumbStopsCollection)
                                {
                                    dictionary.Add(item.Key, item.Value);
                                }

                                ThumbStopsCollection.Clear();

                                foreach (var item in dictionary)
                                {
                                    InitializeThumb(item.Value.Offset * 200, item.Value.Color);
                                }
                            }

                            GradientStopCollection gradientstopcollection = new GradientStopCollection();
                            foreach (var item in ThumbStopsCollection)
                            {
                                gradientstopcollection.Add(item.Value);
                            }

                            // Top-to-bottom axis. Any start point other than (0,0.5) is treated as
                            // vertical when the brush comes back in.
                            this.CurrentBrush = new LinearGradientBrush(gradientstopcollection, new Point(0.5, 0), new Point(0.5, 1));

                        }
                        else if (newValue == "Radial")
                        {
                            if (ThumbStopsCollection.Count == 0)
                            {
                                InitThumbStopsAsDefault();
                            }
                            else
                            {
                                ClearCollection();
                                ((LinearGradientBrush)CanvasLinearBrush).GradientStops.Clear();
                                Dictionary<ThumbPart, GradientStop> dictionary = new Dictionary<ThumbPart, GradientStop>();

                                foreach (var item in ThumbStopsCollection)
                                {
                                    dictionary.Add(item.Key, item.Value);
                                }

                                ThumbStopsCollection.Clear();

                                foreach (var item in dictionary)
                                {
                                    InitializeThumb(item.Value.Offset * 200, item.Value.Color);
                                }
                            }

                            GradientStopCollection gradientstopcollection = new GradientStopCollection();
                            foreach (var item in ThumbStopsCollection)
                            {
                                gradientstopcollection.Add(item.Value);
                            }
                            // A radial brush with default center and radius, built from the same
                            // stops.
                            this.CurrentBrush = new RadialGradientBrush(gradientstopcollection);
                        }
                        else if (newValue == "Image")
                        {
                            // Switching from another brush kind clears the path. That write's
                            // callback is dropped by the guard, so an empty ImageBrush is created
                            // on the next line.
                            if (!(CurrentBrush is ImageBrush)) ImageFilePath = string.Empty;
                            if (string.IsNullOrWhiteSpace(ImageFilePath)) this.CurrentBrush = new ImageBrush();
                            else
                            {
                                try
                                {
                                    // If the file cannot be loaded, the exception is swallowed and
                                    // CurrentBrush keeps its previous value.
                                    this.CurrentBrush = new ImageBrush(new BitmapImage(new Uri(ImageFilePath, UriKind.RelativeOrAbsolute)));
                                }
                                catch { }
                            }

                            ((ImageBrush)this.CurrentBrush).TileMode = TileModeIB;
                            ((ImageBrush)this.CurrentBrush).Stretch = StretchIB;
                            // Image mode has no stops, so thumbs and the map are emptied.
                            ThumbStopsCollection.Clear();
                            ClearCollection();
                        }
                    }
                    else if (newValue is Brush)
                    {
                        // An incoming solid brush switches to solid mode. The CurrentColor
                        // callback is dropped inside this pass, so the slider, point and RGBA
                        // values are set directly from the brush color.
                        if (newValue is SolidColorBrush)
                        {
                            ClearCollection();
                            ThumbStopsCollection.Clear();
                            IsSolidPressed = true;
                            ActiveThumb = null;

                            CurrentColor = ((SolidColorBrush)newValue).Color;

                            ConvertColorToPos(((SolidColorBrush)newValue).Color);
                            SetRGBAbyColor(CurrentColor);
                        }
                        else if (newValue is LinearGradientBrush)
                        {
                            // Only an exact (0,0.5) start point counts as horizontal; every other
                            // start point selects the vertical flag.
                            if (((LinearGradientBrush)newValue).StartPoint == new Point(0, 0.5))
                            {
                                IsLinearPressed = true;
                            }
                            else
                            {
                                IsVerticalPressed = true;
                            }

                            ((LinearGradientBrush)CanvasLinearBrush).GradientStops.Clear();
                            // The stops are cloned first because the incoming brush is usually
                            // CurrentBrush itself, and ClearCollection empties CurrentBrush's
                            // stops. InitializeThumb then adds fresh stops back into that same
                            // brush.
                            GradientStopCollection gradientstopcollection = ((LinearGradientBrush)newValue).GradientStops.Clone();
                            ClearCollection();
                            ThumbStopsCollection.Clear();

                            //Creating thumbs
                            foreach (var gradientStop in gradientstopcollection)
                            {
                                InitializeThumb(gradientStop.Offset * 200, gradientStop.Color);
                            }
                        }
                        else if (newValue is RadialGradientBrush)
                        {
                            IsRadialPressed = true;
                            // Same cloning reason as the linear case: ClearCollection would empty
                            // the stops of the incoming radial brush before thumbs could be made
                            // from them.
                            GradientStopCollection gradientstopcollection = ((RadialGradientBrush)newValue).GradientStops.Clone();
                            ClearCollection();
                            ThumbStopsCollection.Clear();

                            //Creating thumbs 
                            foreach (var gradientStop in gradientstopcollection)
                            {
                                InitializeThumb(gradientStop.Offset * 200, gradientStop.Color);
                            }
                        }
                        else if (newValue is ImageBrush)
                        {
                            ClearCollection();
                            ThumbStopsCollection.Clear();
                            IsImagePressed = true;
                            ActiveThumb = null;
                            CurrentBrush = (ImageBrush)newValue;
                        }

                    }

                    break;


                // A new hue with the current square point: CurrentColor is recomputed and pushed
                // to RGBA, the active stop and a solid brush. For example, slider 510 gives H =
                // 240, which is blue.
                case ChangeType.SliderValue:
                    SetCurrentColor(ThumbLocation);
                    SetRGBAbyColor(CurrentColor);

                    if (ActiveThumb != null)
                    {
                        ActiveThumb.ThumbColor = CurrentColor;
                        GradientStop gradientStop = new GradientStop();
                        if (ThumbStopsCollection.TryGetValue(ActiveThumb, out gradientStop))
                        {
                            gradientStop.Color = CurrentColor;
                        }
                        else
                            GALVETIX.Common.Base.Logger.WriteLog(LogSeverity.Warn, "Can't find ColorThumb");
                    }

                    if (CurrentBrush is SolidColorBrush)
                        CurrentBrush = new SolidColorBrush(CurrentColor);

                    break;


                // The new point with the current hue. Updates flow in the same order as the slider
                // case.
                case ChangeType.ThumbLocation:
                    SetCurrentColor((Point)newValue);
                    SetRGBAbyColor(CurrentColor);

                    if (ActiveThumb != null)
                    {
                        ActiveThumb.ThumbColor = CurrentColor;
                        GradientStop gradientStop = new GradientStop();
                        if (ThumbStopsCollection.TryGetValue(ActiveThumb, out gradientStop))
                        {
                            gradientStop.Color = CurrentColor;
                        }
                        else
                            GALVETIX.Common.Base.Logger.WriteLog(LogSeverity.Warn, "Can't find ColorThumb");
                    }

                    if (CurrentBrush is SolidColorBrush)
                        CurrentBrush = new SolidColorBrush(CurrentColor);

                    break;

                // Rebuilds the color from all four properties. For example, R 0, G 128, B 255 with
                // A 50 gives alpha 127. The slider and point are then moved to match.
                case ChangeType.RGBA:
                    if (newValue is byte)
                    {
                        CurrentColor = Color.FromArgb(RealAValue, RValue, GValue, BValue);
                        ConvertColorToPos(CurrentColor);

                        if (ActiveThumb != null)
                        {
                            ActiveThumb.ThumbColor = CurrentColor;
                            GradientStop gradientStop = new GradientStop();
                            if (ThumbStopsCollection.TryGetValue(ActiveThumb, out gradientStop))
                            {
                                gradientStop.Color = CurrentColor;
                            }
                            else
                                GALVETIX.Common.Base.Logger.WriteLog(LogSeverity.Warn, "Can't find ColorThumb");
                        }

                        if (CurrentBrush is SolidColorBrush)
                            CurrentBrush = new SolidColorBrush(CurrentColor);

                    }
                    break;

                // Makes the clicked thumb active and loads its color. A thumb missing from the map
                // is logged and leaves ActiveThumb unchanged.
                case ChangeType.ActiveThumb:
                    if (newValue != null)
                    {
                        GradientStop gradientStop = new GradientStop();
                        if (ThumbStopsCollection.TryGetValue((ThumbPart)newValue, out gradientStop))
                        {
                            ActiveThumb = (ThumbPart)newValue;
                            CurrentColor = gradientStop.Color;
                            ConvertColorToPos(gradientStop.Color);
                            SetRGBAbyColor(CurrentColor);
                        }
                        else
                        {
                            GALVETIX.Common.Base.Logger.WriteLog(LogSeverity.Warn, "ThumbCollection doesn't consist this thumb");
                        }

                    }

                    break;

                // Recreates the remaining thumbs, as in the linear mode switch, then builds a new
                // brush of the current kind. Horizontal or vertical is kept by checking the old
                // brush's start point.
                case ChangeType.DeleteGradientThumb:
                    {
                        ClearCollection();
                        ((LinearGradientBrush)CanvasLinearBrush).GradientStops.Clear();

                        Dictionary<ThumbPart, GradientStop> dictionary = new Dictionary<ThumbPart, GradientStop>();

                        foreach (var item in ThumbStopsCollection)
                        {
                            dictionary.Add(item.Key, item.Value);
                        }

                        ThumbStopsCollection.Clear();

                        foreach (var item in dictionary)
                        {
                            InitializeThumb(item.Value.Offset * 200, item.Value.Color);
                        }

                        GradientStopCollection gradientstopcollection = new GradientStopCollection();
                        foreach (var item in ThumbStopsCollection)
                        {
                            gradientstopcollection.Add(item.Value);
                        }

                        if (CurrentBrush is LinearGradientBrush)
                        {
                            if (((LinearGradientBrush)CurrentBrush).StartPoint == new Point(0, 0.5))
                                CurrentBrush = new LinearGradientBrush(gradientstopcollection, new Point(0, 0.5), new Point(1, 0.5));
                            else
                                CurrentBrush = new LinearGradientBrush(gradientstopcollection, new Point(0.5, 0), new Point(0.5, 1));
                        }
                        else if (CurrentBrush is RadialGradientBrush)
                            CurrentBrush = new RadialGradientBrush(gradientstopcollection);
                    }
                    break;
                // A path builds a new ImageBrush with the current tile mode and stretch, and load
                // failures are swallowed. Tile mode and stretch values change the existing
                // ImageBrush in place and are ignored when CurrentBrush is not an ImageBrush.
                case ChangeType.ImageProperties:
                    if (newValue is string)
                    {
                        try
                        {
                            CurrentBrush = new ImageBrush(new BitmapImage(new Uri((string)newValue, UriKind.RelativeOrAbsolute)));
                            ((ImageBrush)CurrentBrush).TileMode = TileModeIB;
                            ((ImageBrush)CurrentBrush).Stretch = StretchIB;
                        }
                        catch { }
                    }
                    else if (newValue is TileMode && CurrentBrush is ImageBrush)
                    {
                        ImageBrush ib = (ImageBrush)CurrentBrush;
                        ib.TileMode = (TileMode)newValue;
                    }
                    else if (newValue is Stretch && CurrentBrush is ImageBrush)
                    {
                        ImageBrush ib = (ImageBrush)CurrentBrush;
                        ib.Stretch = (Stretch)newValue;
                    }
                    break;

            }

            IsAllowToModify = true;
        }

        /// <summary>
        /// Detaches and removes every thumb, clears the active thumb and empties CurrentBrush's
        /// stops when it is a gradient. It does not touch ThumbStopsCollection or
        /// CanvasLinearBrush; callers clear those themselves.
        /// </summary>
        private void ClearCollection()
        {
            foreach (ThumbPart thumb in ThumbsCollection)
            {
                if (thumb != null)
                {
                    thumb.RemoveHandler(ThumbPart.PreviewMouseLeftButtonDownEvent, new RoutedEventHandler(ThumbMouseDown));
                    thumb.RemoveHandler(ThumbPart.MouseMoveEvent, new MouseEventHandler(MoveThumb));
                    thumb.RemoveHandler(ThumbPart.PreviewMouseRightButtonDownEvent, new RoutedEventHandler(DeleteThumb));
                }
            }

            ThumbsCollection.Clear();
            ActiveThumb = null;

            //ClearingStops
            if (CurrentBrush is LinearGradientBrush)
                ((LinearGradientBrush)CurrentBrush).GradientStops.Clear();
            else if (CurrentBrush is RadialGradientBrush)
                ((RadialGradientBrush)CurrentBrush).GradientStops.Clear();

            InvalidateVisual();
        }

        /// <summary>
        /// Filters keys for the component text boxes. Key presses from anything other than a
        /// TextBox are marked handled and go no further. Digits are checked against the text as it
        /// was before the key, and a full three-character field with the caret at the end moves
        /// focus on. Arrow keys at the text edges move focus. Delete, Backspace, Up and Down pass
        /// through, and every other key, Tab included, is swallowed.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {


            try
            {
                TextBox tb = (TextBox)e.OriginalSource;
            }
            catch
            {
                e.Handled = true;
                return;
            }
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
            {

                TextBox tb = (TextBox)e.OriginalSource;

                string Name = tb.Name;
                string text = tb.Text;
                if (text == "")
                {
                    return;
                }
                int ConvTo = Convert.ToInt32(text);
                // The check uses the text before this key is added. For example, "25" followed by
                // 6 is allowed, while once the text is "256" further digits are blocked.
                if (ConvTo > 255) e.Handled = true;





                // This code to tab focus to next control
                if (Name.CompareTo("Rcolor") == 0 || Name.CompareTo("Gcolor") == 0 || Name.CompareTo("Bcolor") == 0 || Name.CompareTo("Acolor") == 0)
                {
                    // With three or more characters, no selection and the caret at the end, the
                    // digit is not inserted; focus moves to the next control instead. For example,
                    // typing after "255" in Rcolor jumps to the next field.
                    if ((text.Length >= 3 && tb.SelectedText.Length == 0) && tb.CaretIndex == tb.Text.Length)
                    {
                        TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                        tb.MoveFocus(tRequest);
                        e.Handled = true;
                        return;
                    }
                }



            }
            else
            {
                if (e.Key == Key.Delete || e.Key == Key.Back || e.Key == Key.Up || e.Key == Key.Down)
                {

                }
                else if (e.Key == Key.Right)
                {
                    // Right at the end of the text and Left at its start move focus to the
                    // neighboring control, so the arrows walk across the fields.
                    TextBox tb = (TextBox)e.OriginalSource;
                    if (tb.CaretIndex == tb.Text.Length)
                    {
                        TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                        tb.MoveFocus(tRequest);
                    }
                }
                else if (e.Key == Key.Left)
                {
                    TextBox tb = (TextBox)e.OriginalSource;
                    if (tb.CaretIndex == 0)
                    {
                        TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Previous);
                        tb.MoveFocus(tRequest);
                    }
                }
                else // If not a number, handle it and ignore
                {
                    e.Handled = true;
                    return;
                }
            }

            base.OnPreviewKeyDown(e);

           
        }

        /// <summary>
        /// Runs once from the static constructor. A missing or unreadable file leaves the list
        /// empty. Only the first CustomBrushes element is read.
        /// </summary>
        private static void LoadBrushesFromXML()
        {
            XmlDocument xmlDoc = new XmlDocument();

            // A missing file leaves the list empty. Only XML parse errors are caught.
            if (!new FileInfo(System.IO.Path.Combine(UserDataDirectory, "CustomBrushes.xml")).Exists)
            {
                return;
            }

            try
            {
                xmlDoc.Load(System.IO.Path.Combine(UserDataDirectory, "CustomBrushes.xml"));
            }
            catch (XmlException)
            {
                return;
            }

            XmlNode brushesElem = null;
            foreach (XmlNode node in xmlDoc.ChildNodes)
            {
                if (node.Name == "CustomBrushes")
                {

                    brushesElem = node;
                    // Each entry holds a serialized brush. Xml_Helper.GetValueStr extracts the
                    // XAML that XamlReader.Parse turns into a Brush.
                    List<string> brushesXmlList = Xml_Helper.GetListXmlObjects(brushesElem, "Brushes");
                    BrushesFromXML.Clear();



                    foreach (string brushString in brushesXmlList)
                    {
                        try
                        {
                            var xx = (Brush)XamlReader.Parse(Xml_Helper.GetValueStr(brushString));
                            BrushesFromXML.Add((Brush)XamlReader.Parse(Xml_Helper.GetValueStr(brushString)));
                        }
                        catch
                        {
                            // The placeholder keeps the list aligned with the swatch order written
                            // by SaveBrushesToXML.
                            BrushesFromXML.Add(new SolidColorBrush(Colors.White));
                        }
                    }
                    // Stops after the first CustomBrushes element.
                    break;

                }
            }
        }

        /// <summary>
        /// Creates the directory when it does not exist and returns the same path, so it can wrap a
        /// path expression.
        /// </summary>
        public static string createDirIfNotExists(string directory)
        {
            if (!System.IO.Directory.Exists(directory))
                System.IO.Directory.CreateDirectory(directory);
            return directory;
        }

        /// <summary>
        /// Writes the Background of every swatch RadioButton in the grid, serialized with
        /// XamlWriter, in logical-child order into CustomBrushes.xml. This is the order
        /// SetCustomsColors reads back. Without the template grid it returns before saving, leaving
        /// the existing file as it was.
        /// </summary>
        public void SaveBrushesToXML()
        {

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xmlDoc.AppendChild(docNode);

            XmlNode puNode = xmlDoc.CreateElement("CustomBrushes");
            xmlDoc.AppendChild(puNode);



            if (m_CustomColors == null) return;
            List<String> Ids = new List<string>();



            IEnumerable children = LogicalTreeHelper.GetChildren(m_CustomColors);
            foreach (object obj in children)
            {
                if (obj is RadioButton)
                    Ids.Add(Xml_Helper.SerializeValue("Brush", XamlWriter.Save(((RadioButton)obj).Background)));
                
            }

            // The element order in the file matches the swatch order.
            Xml_Helper.AddListOfObjectsXmlSerialized(puNode, "Brushes", Ids);

            // Save replaces any existing file at this path.
            xmlDoc.Save(System.IO.Path.Combine(UserDataDirectory, "CustomBrushes.xml"));


        }

        /// <summary>
        /// Copies stored brushes onto the swatches by position. Non-RadioButton children do not use
        /// up an index, and extra swatches beyond the stored count keep their brushes. The first
        /// assignment that throws ends the copy.
        /// </summary>
        private void SetCustomsColors()
        {
            if (m_CustomColors == null) return;

            int index = 0;
            IEnumerable children = LogicalTreeHelper.GetChildren(m_CustomColors);
            foreach (object obj in children)
            {
                if (obj is RadioButton && index < BrushesFromXML.Count())
                {
                    try
                    {
                        ((RadioButton)obj).Background = BrushesFromXML[index];
                        index++;
                    }
                    catch
                    {
                        return;
                    }
                }
            }
        }
    }
}
