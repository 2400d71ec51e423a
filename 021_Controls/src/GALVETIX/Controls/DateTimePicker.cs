/*
 * A WPF control that edits one date-and-time value, Value, through six integer part properties
 * (day, month, year, hour, minute, second) and a popup calendar. Setting Value splits it into the
 * parts. Setting a part either clamps it by assigning the nearer bound back, or rebuilds Value
 * from the other fields already in Value. Routed commands, bound once for the whole class in the
 * static constructor, turn mouse wheel, arrow keys and typed text in the template's named text
 * boxes into part changes. Another set of commands opens and closes the calendar popup. Opening
 * the calendar seeds it from the date in Value, and picking a day in month view writes that date
 * back while keeping the time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GALVETIX.Logger;
using GALVETIX.Time;

namespace GALVETIX.Controls
{
	/// <summary>
	/// Input control for a date with an optional time part and a popup calendar.
	/// </summary>
	public class DateTimePicker : Control
	{
		private const int minDay = 1;			// min day
		/// <summary>
		/// Upper bound for DayValue, read from YearValue and MonthValue rather than from Value.
		/// MonthValue has no registered default, so it starts at 0, and while either part is 0 any
		/// day up to 31 passes. Otherwise the bound is the day count DateTimeEx.DaysInMonth gives
		/// for that year and month.
		/// </summary>
		private int maxDay						// max day depends on month and year
		{
			get {
				if (this.YearValue == 0 || this.MonthValue == 0)
					return 31;
				else
					return DateTimeEx.DaysInMonth(this.YearValue, this.MonthValue);
			}
		}

		private const int minMonth = 1;			// min month

		private const int maxMonth = 12;		// max month

		/// <summary>
		/// Years outside minYear..maxYear that are typed, wheeled or stepped in are pulled to the
		/// nearer bound. For example, 1850 becomes 1900 and 2150 becomes 2100.
		/// </summary>
		private const int minYear = 1900;		// min year

		private const int maxYear = 2100;		// max year

		/// <summary>
		/// Hours, minutes and seconds are clamped, not wrapped. Stepping up from 23 stays at 23,
		/// and nothing carries over into the day.
		/// </summary>
		private const int minHour = 0;			// min hour

		private const int maxHour = 23;			// max hour

		private const int minMinute = 0;		// min minute

		private const int maxMinute = 59;		// max minute

		private const int minSecond = 0;		// min second

		private const int maxSecond = 59;		// max second

		#region variables

		/// <summary>
		/// Template part named "minute", looked up in OnApplyTemplate. It stays null until the
		/// template is applied, and FocusMinutes allows for that.
		/// </summary>
		private EnhancedTextBox m_minutesTextBox = null;
		/// <summary>
		/// Template part named "PopupItem", looked up in OnApplyTemplate.
		/// </summary>
		private System.Windows.Controls.Primitives.Popup m_popup = null;
		/// <summary>
		/// Set and cleared by the popup opened and closed commands. OnCalendarDateChangedCommand
		/// closes the calendar only while this is true.
		/// </summary>
		private bool m_popupIsOpened = false;
		#endregion

		#region Properties
		// dependency properties
		public static DependencyProperty ValueProperty;
		/// <summary>
		/// CalendarValue and CalendarDisplayValue hold the calendar's selected and shown date. Both
		/// are reset to Value's date at midnight each time the calendar opens.
		/// </summary>
		public static DependencyProperty CalendarValueProperty;
		public static DependencyProperty CalendarDisplayValueProperty;
		public static DependencyProperty DayValueProperty;
		public static DependencyProperty MonthValueProperty;
		public static DependencyProperty YearValueProperty;
		public static DependencyProperty HourValueProperty;
		public static DependencyProperty MinuteValueProperty;
		public static DependencyProperty SecondValueProperty;
		public static DependencyProperty IsToggleButtonPressedProperty;
		public static DependencyProperty IsCalendarOpenProperty;
		public static DependencyProperty UseTimeValueProperty;

		/// <summary>
		/// register properties for the input controls
		/// </summary>
		static DateTimePicker()
		{
			// Value has no default in its metadata. Its callback fans each new value out into the
			// part properties.
			ValueProperty = DependencyProperty.Register("Value", typeof(DateTimeEx), typeof(DateTimePicker),
				new PropertyMetadata(new PropertyChangedCallback(DateTimePicker.ValueChanged)));

			CalendarValueProperty = DependencyProperty.Register("CalendarValue", typeof(DateTimeEx), typeof(DateTimePicker),
				new PropertyMetadata(new PropertyChangedCallback(DateTimePicker.CalendarValueChanged)));

			// No change callback is registered. In this class the value is written only when the
			// calendar opens.
			CalendarDisplayValueProperty = DependencyProperty.Register("CalendarDisplayValue", typeof(DateTimeEx), typeof(DateTimePicker));
				
			DayValueProperty = DependencyProperty.Register("DayValue", typeof(int), typeof(DateTimePicker),
				new PropertyMetadata(new PropertyChangedCallback(DateTimePicker.DayValueChanged)));

			MonthValueProperty = DependencyProperty.Register("MonthValue", typeof(int), typeof(DateTimePicker),
				new PropertyMetadata(new PropertyChangedCallback(DateTimePicker.MonthValueChanged)));

			// YearValue is the only part with an explicit default, minYear. The other int parts
			// start at 0, and a default runs no callback, so they stay 0 until Value or the part
			// itself is set.
			YearValueProperty = DependencyProperty.Register("YearValue", typeof(int), typeof(DateTimePicker),
				new PropertyMetadata(minYear, new PropertyChangedCallback(DateTimePicker.YearValueChanged)));

			HourValueProperty = DependencyProperty.Register("HourValue", typeof(int), typeof(DateTimePicker),
				new PropertyMetadata(new PropertyChangedCallback(DateTimePicker.HourValueChanged)));

			MinuteValueProperty = DependencyProperty.Register("MinuteValue", typeof(int), typeof(DateTimePicker),
				new PropertyMetadata(new PropertyChangedCallback(DateTimePicker.MinuteValueChanged)));

			SecondValueProperty = DependencyProperty.Register("SecondValue", typeof(int), typeof(DateTimePicker),
				new PropertyMetadata(new PropertyChangedCallback(DateTimePicker.SecondValueChanged)));

			// Plain flag with no callback. OnShowHidePopupCommand flips it together with
			// IsCalendarOpen.
			IsToggleButtonPressedProperty = DependencyProperty.Register("IsToggleButtonPressed", typeof(bool), typeof(DateTimePicker),
				new PropertyMetadata(false));
				
			// The callback does work only on the change to true.
			IsCalendarOpenProperty = DependencyProperty.Register("IsCalendarOpen", typeof(bool), typeof(DateTimePicker),
				new PropertyMetadata(false, new PropertyChangedCallback(IsCalendarOpenChanged)));

			// Defaults to true, so ValueChanged copies the time parts unless the control's user
			// turns this off.
			UseTimeValueProperty = DependencyProperty.Register("UseTimeValue", typeof(bool), typeof(DateTimePicker),
				new PropertyMetadata(true));
				
			// Runs after all registrations inside the static constructor. Every command property
			// is therefore set before any static member of the class is first read.
			InitializeCommands();
		}

		/// <summary>
		/// value
		/// </summary>
		public DateTimeEx Value
		{
			get { return (DateTimeEx)GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}

		/// <summary>
		/// changed value
		/// </summary>
		public static void ValueChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
		{
			DateTimePicker datetimepicker = (DateTimePicker)depObj;
			if (datetimepicker == null) return;

			DateTimeEx v = (DateTimeEx)args.NewValue;

			// The parts are pushed in the order year, month, day, so the day is clamped against the
			// new month. A WPF callback fires only when a part actually differs, and each part
			// callback rebuilds Value from the other parts already in Value.
			datetimepicker.YearValue = v.LocalDateTime.Year;
			datetimepicker.MonthValue = v.LocalDateTime.Month;
			datetimepicker.DayValue = v.LocalDateTime.Day;

			// With UseTimeValue false, the hour, minute and second parts are left as they were.
			// The part callbacks still carry Value's own time along whenever they rebuild Value.
			if (datetimepicker.UseTimeValue)
			{
				datetimepicker.HourValue = v.LocalDateTime.Hour;
				datetimepicker.MinuteValue = v.LocalDateTime.Minute;
				datetimepicker.SecondValue = v.LocalDateTime.Second;
			}
		}

		/// <summary>
		/// Calendar setup value
		/// </summary>
		public DateTimeEx CalendarValue
		{
			get { return (DateTimeEx)GetValue(CalendarValueProperty); }
			set { SetValue(CalendarValueProperty, value); }
		}
			
		/// <summary>
		/// changed Calendar setup value
		/// </summary>
		public static void CalendarValueChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
		{
			DateTimePicker datetimepicker = (DateTimePicker)depObj;
			if (datetimepicker == null)
			{
			}
		}

		/// <summary>
		/// Calendar displayed value
		/// </summary>
		public DateTimeEx CalendarDisplayValue
		{
			get { return (DateTimeEx)GetValue(CalendarDisplayValueProperty); }
			set { SetValue(CalendarDisplayValueProperty, value); }
		}

		/// <summary>
		/// day
		/// </summary>
		public int DayValue
		{
			get {return (int)GetValue(DayValueProperty); }
			set { SetValue(DayValueProperty, value); }
		}

		/// <summary>
		/// changed day
		/// </summary>
		public static void DayValueChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
		{		
			DateTimePicker datetimepicker = (DateTimePicker)depObj;
			if (datetimepicker == null) return;
			
			// Clamp-and-reenter: an out-of-range day is replaced by the bound, which fires this
			// callback again with a value in range. Only that second pass rebuilds Value. For
			// example, typing 0 gives 1, and typing 40 gives maxDay for the current YearValue and
			// MonthValue.
			if ((int)args.NewValue < minDay)
			{
				datetimepicker.DayValue = minDay;
			}
			else if ((int)args.NewValue > datetimepicker.maxDay)
			{
				datetimepicker.DayValue = datetimepicker.maxDay;
			}
			else
			{
				// Year, month and time are copied from Value, while the range check above used
				// YearValue and MonthValue. The new DateTimeEx is built with kind Local.
				DateTime dt = datetimepicker.Value.LocalDateTime;
				DateTimeEx dtex = new DateTimeEx(dt.Year, dt.Month, (int)args.NewValue, dt.Hour, dt.Minute, dt.Second, DateTimeExKind.Local);
				datetimepicker.Value = dtex;
			}
		}

		/// <summary>
		/// month
		/// </summary>
		public int MonthValue
		{
			get {return (int)GetValue(MonthValueProperty); }
			set { SetValue(MonthValueProperty, value); }
		}

		/// <summary>
		/// changed month
		/// </summary>
		public static void MonthValueChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
		{		
			DateTimePicker datetimepicker = (DateTimePicker)depObj;
			if (datetimepicker == null) return;

			// Same clamp-and-reenter pattern as the day, with a fixed range of 1 to 12. The day is
			// kept within the new month, so January 31 becomes February 28 or 29.
			if ((int)args.NewValue < minMonth)
			{
				datetimepicker.MonthValue = minMonth;
			}
			else if ((int)args.NewValue > maxMonth)
			{
				datetimepicker.MonthValue = maxMonth;
			}
			else
			{
				DateTime dt = datetimepicker.Value.LocalDateTime;
				DateTimeEx dtex = new DateTimeEx(dt.Year, (int)args.NewValue, Math.Min(dt.Day, DateTimeEx.DaysInMonth(dt.Year, (int)args.NewValue)),  dt.Hour, dt.Minute, dt.Second, DateTimeExKind.Local);
				datetimepicker.Value = dtex;
			}
		}

		/// <summary>
		/// year
		/// </summary>
		public int YearValue
		{
			get {return (int)GetValue(YearValueProperty); }
			set { SetValue(YearValueProperty, value); }
		}

		/// <summary>
		/// changed year
		/// </summary>
		public static void YearValueChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
		{		
			DateTimePicker datetimepicker = (DateTimePicker)depObj;
			if (datetimepicker == null) return;

			// Same clamp-and-reenter pattern, with a range of minYear to maxYear. The day is kept
			// within the month of the new year, so February 29 becomes 28.
			if ((int)args.NewValue < minYear)
			{
				datetimepicker.YearValue = minYear;
			}
			else if ((int)args.NewValue > maxYear)
			{
				datetimepicker.YearValue = maxYear;
			}
			else
			{
				DateTime dt = datetimepicker.Value.LocalDateTime;
				DateTimeEx dtex = new DateTimeEx((int)args.NewValue, dt.Month, Math.Min(dt.Day, DateTimeEx.DaysInMonth((int)args.NewValue, dt.Month)), dt.Hour, dt.Minute, dt.Second, DateTimeExKind.Local);
				datetimepicker.Value = dtex;
			}
		}

		/// <summary>
		/// hour
		/// </summary>
		public int HourValue
		{
			get {return (int)GetValue(HourValueProperty); }
			set { SetValue(HourValueProperty, value); }
		}

		/// <summary>
		/// changed hour
		/// </summary>
		public static void HourValueChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
		{		
			DateTimePicker datetimepicker = (DateTimePicker)depObj;
			if (datetimepicker == null) return;

			// Hours run from 0 to 23, so 24 becomes 23 and -1 becomes 0. As with the other parts,
			// the rebuilt Value keeps every other field of the current Value.
			if ((int)args.NewValue < minHour)
			{
				datetimepicker.HourValue = minHour;
			}
			else if ((int)args.NewValue > maxHour)
			{
				datetimepicker.HourValue = maxHour;
			}
			else
			{
				DateTime dt = datetimepicker.Value.LocalDateTime;
				DateTimeEx dtex = new DateTimeEx(dt.Year, dt.Month, dt.Day, (int)args.NewValue, dt.Minute, dt.Second, DateTimeExKind.Local);
				datetimepicker.Value = dtex;
			}
		}

		/// <summary>
		/// minute
		/// </summary>
		public int MinuteValue
		{
			get {return (int)GetValue(MinuteValueProperty); }
			set { SetValue(MinuteValueProperty, value); }
		}

		/// <summary>
		/// changed minute
		/// </summary>
		public static void MinuteValueChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
		{		
			DateTimePicker datetimepicker = (DateTimePicker)depObj;
			if (datetimepicker == null) return;

			// Minutes are clamped to 0..59 with no carry: 60 becomes 59, not one more hour.
			if ((int)args.NewValue < minMinute)
			{
				datetimepicker.MinuteValue = minMinute;
			}
			else if ((int)args.NewValue > maxMinute)
			{
				datetimepicker.MinuteValue = maxMinute;
			}
			else
			{
				DateTime dt = datetimepicker.Value.LocalDateTime;
				DateTimeEx dtex = new DateTimeEx(dt.Year, dt.Month, dt.Day, dt.Hour, (int)args.NewValue, dt.Second, DateTimeExKind.Local);
				datetimepicker.Value = dtex;
			}
		}

		/// <summary>
		/// second
		/// </summary>
		public int SecondValue
		{
			get {return (int)GetValue(SecondValueProperty); }
			set { SetValue(SecondValueProperty, value); }
		}

		/// <summary>
		/// changed second
		/// </summary>
		public static void SecondValueChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
		{		
			DateTimePicker datetimepicker = (DateTimePicker)depObj;
			if (datetimepicker == null) return;

			// Seconds use the same 0..59 range. Stepping down from 0 sets -1, which is clamped
			// back to 0, and that second pass rebuilds Value.
			if ((int)args.NewValue < minSecond)
			{
				datetimepicker.SecondValue = minSecond;
			}
			else if ((int)args.NewValue > maxSecond)
			{
				datetimepicker.SecondValue = maxSecond;
			}
			else
			{
				DateTime dt = datetimepicker.Value.LocalDateTime;
				DateTimeEx dtex = new DateTimeEx(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, (int)args.NewValue, DateTimeExKind.Local);
				datetimepicker.Value = dtex;
			}
		}

		/// <summary>
		/// Shows, if control has focus after some button is pressed
		/// </summary>
		public bool IsToggleButtonPressed
		{
			get { return (bool)GetValue(IsToggleButtonPressedProperty); }
			set { SetValue(IsToggleButtonPressedProperty, value); }
		}

		/// <summary>
		/// Shows a calendar
		/// </summary>
		public bool IsCalendarOpen
		{
			get { return (bool)GetValue(IsCalendarOpenProperty); }
			set { SetValue(IsCalendarOpenProperty, value); }
		}
			
		/// <summary>
		/// changed Calendar state
		/// </summary>
		public static void IsCalendarOpenChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
		{
			DateTimePicker datetimepicker = (DateTimePicker)depObj;
			if (datetimepicker == null) return;

			// Closing does nothing here, so both calendar values keep what was set at the last
			// opening.
			if ((bool)args.NewValue == false) return;

			// calendar is open => set the calendar values to the current date
			datetimepicker.CalendarValue = new DateTimeEx(datetimepicker.Value.LocalDateTime.Year, datetimepicker.Value.LocalDateTime.Month, datetimepicker.Value.LocalDateTime.Day, 0, 0, 0, 0, DateTimeExKind.Utc);
			datetimepicker.CalendarDisplayValue = new DateTimeEx(datetimepicker.Value.LocalDateTime.Year, datetimepicker.Value.LocalDateTime.Month, datetimepicker.Value.LocalDateTime.Day, 0, 0, 0, 0, DateTimeExKind.Utc);
		}

		/// <summary>
		/// Tells, whether time is used at all
		/// </summary>
		public bool UseTimeValue
		{
			get { return (bool)GetValue(UseTimeValueProperty); }
			set { SetValue(UseTimeValueProperty, value); }
		}
		#endregion

		#region Control methods
		/// <summary>
		/// So everything starts here
		/// </summary>
		public override void OnApplyTemplate()
		{
			// The base call comes first so the template is in place before its named parts are
			// looked up.
			base.OnApplyTemplate();

			// FindName returns null when the template has no part of that name, and the explicit
			// cast then yields null. A part of another type makes the cast throw.
			m_popup = (System.Windows.Controls.Primitives.Popup)Template.FindName("PopupItem", this);
			m_minutesTextBox = (EnhancedTextBox)Template.FindName("minute", this);
		}

		public void FocusMinutes()
		{
			// Does nothing before OnApplyTemplate has run, or when the template has no "minute"
			// part.
			m_minutesTextBox?.Focus();
		}
		#endregion

		#region Commands

		/// <summary>
		/// Creates all commands and binds them to their handlers
		/// </summary>
		private static void InitializeCommands()
		{
			// Each routed command gets a class binding. Any DateTimePicker on the route handles it
			// and arrives at the handler as sender.
			DayWheelCommand = RegisterCommand("DayWheelCommand", OnDayWheelCommand);
			MonthWheelCommand = RegisterCommand("MonthWheelCommand", OnMonthWheelCommand);
			YearWheelCommand = RegisterCommand("YearWheelCommand", OnYearWheelCommand);
			HourWheelCommand = RegisterCommand("HourWheelCommand", OnHourWheelCommand);
			MinuteWheelCommand = RegisterCommand("MinuteWheelCommand", OnMinuteWheelCommand);
			SecondWheelCommand = RegisterCommand("SecondWheelCommand", OnSecondWheelCommand);

			// A single command covers all arrow-key handling. The key itself comes in as the
			// command parameter.
			BlockKeyDownCommand = RegisterCommand("BlockKeyDownCommand", OnBlockKeyDownCommand);

			// Text commands parse the source box's text into the matching part.
			DayTextChangedCommand = RegisterCommand("DayTextChangedCommand", OnDayTextChangedCommand);
			MonthTextChangedCommand = RegisterCommand("MonthTextChangedCommand", OnMonthTextChangedCommand);
			YearTextChangedCommand = RegisterCommand("YearTextChangedCommand", OnYearTextChangedCommand);
			HourTextChangedCommand = RegisterCommand("HourTextChangedCommand", OnHourTextChangedCommand);
			MinuteTextChangedCommand = RegisterCommand("MinuteTextChangedCommand", OnMinuteTextChangedCommand);
			SecondTextChangedCommand = RegisterCommand("SecondTextChangedCommand", OnSecondTextChangedCommand);

			// The popup commands drive IsCalendarOpen and keep track of whether the popup is
			// actually shown.
			CalendarDateChangedCommand = RegisterCommand("CalendarDateChangedCommand", OnCalendarDateChangedCommand);
			ShowHidePopupCommand = RegisterCommand("ShowHidePopupCommand", OnShowHidePopupCommand);
			PopupOpenedCommand = RegisterCommand("PopupOpenedCommand", OnPopupOpenedCommand);
			PopupClosedCommand = RegisterCommand("PopupClosedCommand", OnPopupClosedCommand);
		}

		private static RoutedCommand RegisterCommand(string name, ExecutedRoutedEventHandler handler)
		{
			// The command's owner type is DateTimePicker. RegisterClassCommandBinding attaches the
			// handler for every instance, so no per-instance CommandBindings are needed.
			RoutedCommand command = new RoutedCommand(name, typeof(DateTimePicker));
			CommandManager.RegisterClassCommandBinding(typeof(DateTimePicker), new CommandBinding(command, handler));
			return command;
		}

		#region WheelCommands
		/// <summary>
		/// Commands for wheeling through different blocks
		/// </summary>
		public static RoutedCommand DayWheelCommand
		{
			get;
			set;
		}

		public static RoutedCommand MonthWheelCommand
		{
			get;
			set;
		}

		public static RoutedCommand YearWheelCommand
		{
			get;
			set;
		}

		public static RoutedCommand HourWheelCommand
		{
			get;
			set;
		}

		public static RoutedCommand MinuteWheelCommand
		{
			get;
			set;
		}

		public static RoutedCommand SecondWheelCommand
		{
			get;
			set;
		}

		/// <summary>
		/// Execution code for wheeling through blocks
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void OnDayWheelCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			// sender is the DateTimePicker whose class binding caught the command; any other
			// sender is ignored.
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;

			// Marked handled so the routed command goes no further up the element tree.
			e.Handled = true;

			// e.Parameter must be the wheel delta as an int. The division is done on ints, so it
			// truncates toward zero before the result becomes a decimal. With a scroll delta of
			// 120, +240 gives 2 steps, -120 gives -1 and +60 gives 0.
			decimal c = (int) e.Parameter / System.Windows.Forms.SystemInformation.MouseWheelScrollDelta;
			// += reads the current day, adds the steps and goes through the setter, so
			// DayValueChanged clamps the result. For example, 30 plus 3 steps in a 31-day month
			// becomes 31.
			dtp.DayValue += (int)c;

			// falls wir in EnhancedFocusableTextBox reinwheelen, normale Selection-Routine
			TextBox m_textBox = (TextBox)e.OriginalSource;
			// Only a null source returns here; a source that is not a TextBox would already make
			// the cast above throw.
			if (m_textBox == null) return;
			// Reselecting all the text in a focused box lets the next typed input replace the
			// whole part.
			if (m_textBox.IsFocused) SetFullSelectionText(m_textBox);
		}

		private static void OnMonthWheelCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;

			e.Handled = true;

			decimal c = (int) e.Parameter / System.Windows.Forms.SystemInformation.MouseWheelScrollDelta;
			// Months clamp at 1 and 12 rather than wrapping, so wheeling up from December stays on
			// December. The day is kept inside the new month.
			dtp.MonthValue += (int)c;

			// falls wir in EnhancedFocusableTextBox reinwheelen, normale Selection-Routine
			TextBox m_textBox = (TextBox)e.OriginalSource;
			if (m_textBox == null) return;
			if (m_textBox.IsFocused) SetFullSelectionText(m_textBox);
		}

		private static void OnYearWheelCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;

			e.Handled = true;

			// The same notch arithmetic as the day. The year callback clamps the result.
			decimal c = (int) e.Parameter / System.Windows.Forms.SystemInformation.MouseWheelScrollDelta;
			dtp.YearValue += (int)c;

			// falls wir in EnhancedFocusableTextBox reinwheelen, normale Selection-Routine
			TextBox m_textBox = (TextBox)e.OriginalSource;
			if (m_textBox == null) return;
			if (m_textBox.IsFocused) SetFullSelectionText(m_textBox);
		}

		private static void OnHourWheelCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;

			e.Handled = true;

			decimal c = (int) e.Parameter / System.Windows.Forms.SystemInformation.MouseWheelScrollDelta;
			// Same notch count as for the day; HourValueChanged clamps the result to 0..23.
			dtp.HourValue += (int)c;

			// falls wir in EnhancedFocusableTextBox reinwheelen, normale Selection-Routine
			TextBox m_textBox = (TextBox)e.OriginalSource;
			if (m_textBox == null) return;
			if (m_textBox.IsFocused) SetFullSelectionText(m_textBox);
		}

		private static void OnMinuteWheelCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;

			e.Handled = true;

			decimal c = (int) e.Parameter / System.Windows.Forms.SystemInformation.MouseWheelScrollDelta;
			// Same notch count; MinuteValueChanged clamps the result to 0..59.
			dtp.MinuteValue += (int)c;

			// falls wir in EnhancedFocusableTextBox reinwheelen, normale Selection-Routine
			TextBox m_textBox = (TextBox)e.OriginalSource;
			if (m_textBox == null) return;
			if (m_textBox.IsFocused) SetFullSelectionText(m_textBox);
		}

		private static void OnSecondWheelCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;

			e.Handled = true;

			decimal c = (int) e.Parameter / System.Windows.Forms.SystemInformation.MouseWheelScrollDelta;
			// Same notch count; SecondValueChanged clamps the result to 0..59.
			dtp.SecondValue += (int)c;

			// falls wir in EnhancedFocusableTextBox reinwheelen, normale Selection-Routine
			TextBox m_textBox = (TextBox)e.OriginalSource;
			if (m_textBox == null) return;
			if (m_textBox.IsFocused) SetFullSelectionText(m_textBox);
		}
		#endregion WheelCommands

		#region KeyDownCommands
		/// <summary>
		/// Commands for keyboard handling
		/// </summary>
		public static RoutedCommand BlockKeyDownCommand
		{
			get;
			set;
		}

		/// <summary>
		/// Execution code for keyboard handling
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void OnBlockKeyDownCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			var dtp = sender as DateTimePicker;
			if (dtp == null) return;
			var m_textBox = (TextBox)e.OriginalSource;
			if (m_textBox == null) return;
			// The parameter must be a Key. Only Up, Down, Right and Left have an effect.
			Key currentKey = (Key)e.Parameter;
			switch (currentKey)
			{
				case Key.Up:
				{
					// The text box's Name selects the part, so the boxes must be named day, month,
					// year, hour, minute and second for Up and Down to step them.
					dtp.IncrementBlockValue(dtp, m_textBox.Name, 1);
					break;
				}
				case Key.Down:
				{
					dtp.IncrementBlockValue(dtp, m_textBox.Name, -1);
					break;
				}
				case Key.Right:
				{
					// Right moves focus on only when the caret is already after the last
					// character, so inside the text the arrow still moves the caret. The "second"
					// box never passes focus on.
					if (m_textBox.CaretIndex == m_textBox.Text.Length)
					{
						if (m_textBox.Name != "second")
						{
							// Focus moves to the next element in tab order.
							TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
							m_textBox.MoveFocus(request);
						}
					}
					break;
				}
				case Key.Left:
				{
					// Mirror of Right: focus moves back only from the caret's first position, and
					// never out of the "day" box.
					if (m_textBox.CaretIndex == 0)
					{
						if (m_textBox.Name != "day")
						{
							TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Previous);
							m_textBox.MoveFocus(request);
						}
					}
					break;
				}
				default:
					break;
			}
		}

		/// <summary>
		/// Steps the owner's part by exactly one in the direction of the sign; the size of
		/// incrementValue is ignored. A value of 0 does nothing, and a name outside the six listed
		/// leaves every part unchanged. Results out of range are clamped by the part callbacks, so
		/// day 31 plus one in a 31-day month stays 31.
		/// </summary>
		private void IncrementBlockValue(DateTimePicker owner, string blockName, Int32 incrementValue)
		{ 
			if (incrementValue > 0)
			{
				switch (blockName)
				{
					case "day":
					{
						owner.DayValue = owner.DayValue + 1;
						break;
					}
					case "month":
					{
						owner.MonthValue = owner.MonthValue + 1;
						break;
					}
					case "year":
					{
						owner.YearValue = owner.YearValue + 1;
						break;
					}
					case "hour":
					{
						owner.HourValue = owner.HourValue + 1;
						break;
					}
					case "minute":
					{
						owner.MinuteValue = owner.MinuteValue + 1;
						break;
					}
					case "second":
					{
						owner.SecondValue = owner.SecondValue + 1;
						break;
					}
				}
			}
			else if (incrementValue < 0)
			{
				switch (blockName)
				{
					case "day":
					{
						owner.DayValue = owner.DayValue - 1;
						break;
					}
					case "month":
					{
						owner.MonthValue = owner.MonthValue - 1;
						break;
					}
					case "year":
					{
						owner.YearValue = owner.YearValue - 1;
						break;
					}
					case "hour":
					{
						owner.HourValue = owner.HourValue - 1;
						break;
					}
					case "minute":
					{
						owner.MinuteValue = owner.MinuteValue - 1;
						break;
					}
					case "second":
					{
						owner.SecondValue = owner.SecondValue - 1;
						break;
					}
				}
			}
		}
		#endregion KeyDownCommands

		/// <summary>
		/// Selects the whole text of the box. The wheel handlers call it after the value has
		/// changed.
		/// </summary>
		static void SetFullSelectionText(TextBox m_textBox)
		{
			m_textBox.SelectionStart = 0;
			m_textBox.SelectionLength = m_textBox.Text.Length;
		}

		#region TextChangedCommands
		/// <summary>
		/// Commands for Text input
		/// </summary>
		public static RoutedCommand DayTextChangedCommand
		{
			get;
			set;
		}

		public static RoutedCommand MonthTextChangedCommand
		{
			get;
			set;
		}

		public static RoutedCommand YearTextChangedCommand
		{
			get;
			set;
		}

		public static RoutedCommand HourTextChangedCommand
		{
			get;
			set;
		}

		public static RoutedCommand MinuteTextChangedCommand
		{
			get;
			set;
		}

		public static RoutedCommand SecondTextChangedCommand
		{
			get;
			set;
		}


		/// <summary>
		/// Execution code for Text input 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void OnDayTextChangedCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;
			e.Handled = true;
			var m_textBox = (TextBox)e.OriginalSource;
			if (m_textBox == null) return;
			// Empty text or text that is not a number leaves the part as it is. Out-of-range
			// numbers are clamped by the callback.
			if (int.TryParse(m_textBox.Text, out int day)) dtp.DayValue = day;
		}

		private static void OnMonthTextChangedCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;
			e.Handled = true;
			var m_textBox = (TextBox)e.OriginalSource;
			if (m_textBox == null) return;
			// Same rule as for the day: only text that int.TryParse accepts is applied, and "13"
			// is clamped to 12.
			if (int.TryParse(m_textBox.Text, out int month)) dtp.MonthValue = month;
		}

		private static void OnYearTextChangedCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;
			e.Handled = true;
			var m_textBox = (TextBox)e.OriginalSource;
			if (m_textBox == null) return;
			// Parsed the same way as the day, then clamped to minYear..maxYear.
			if (int.TryParse(m_textBox.Text, out int year)) dtp.YearValue = year;
		}

		private static void OnHourTextChangedCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;
			e.Handled = true;
			var m_textBox = (TextBox)e.OriginalSource;
			if (m_textBox == null) return;
			// A parsed hour goes through HourValueChanged, so "25" becomes 23.
			if (int.TryParse(m_textBox.Text, out int hour)) dtp.HourValue = hour;
		}

		private static void OnMinuteTextChangedCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;
			e.Handled = true;
			var m_textBox = (TextBox)e.OriginalSource;
			if (m_textBox == null) return;
			// A parsed minute is clamped to 0..59 by MinuteValueChanged.
			if (int.TryParse(m_textBox.Text, out int minute)) dtp.MinuteValue = minute;
		}

		private static void OnSecondTextChangedCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;
			e.Handled = true;
			var m_textBox = (TextBox)e.OriginalSource;
			if (m_textBox == null) return;
			// A parsed second is clamped to 0..59 by SecondValueChanged.
			if (int.TryParse(m_textBox.Text, out int second)) dtp.SecondValue = second;
		}
		#endregion TextChangedCommands

		#region PopupCommands
		public static RoutedCommand CalendarDateChangedCommand
		{
			get;
			set;
		}

		public static RoutedCommand ShowHidePopupCommand
		{
			get;
			set;
		}


		public static RoutedCommand PopupOpenedCommand
		{
			get;
			set;
		}

		public static RoutedCommand PopupClosedCommand
		{
			get;
			set;
		}

		private static void OnPopupOpenedCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;
			// The flag lets a date pick close the calendar only while the popup is actually open.
			dtp.m_popupIsOpened = true;
		}

		private static void OnPopupClosedCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;
			// Cleared on close, so a calendar selection made while the popup is closed does not
			// touch IsCalendarOpen.
			dtp.m_popupIsOpened = false;
		}
		
		private static void OnCalendarDateChangedCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;
			var m_Calendar = (Calendar)e.OriginalSource;
			if (m_Calendar == null) return;
			// A date must be selected on the calendar, because reading .Value of an empty
			// SelectedDate throws. The DateTime is converted to DateTimeEx.
			DateTimeEx di = (DateTimeEx)m_Calendar.SelectedDate.Value;
			// The date comes from the calendar; hour, minute and second come from the current
			// Value, with milliseconds 0 and kind Local. The assignment is then split into the
			// parts by ValueChanged.
			dtp.Value = new DateTimeEx(di.LocalDateTime.Year, di.LocalDateTime.Month, di.LocalDateTime.Day, dtp.Value.LocalDateTime.Hour, dtp.Value.LocalDateTime.Minute, dtp.Value.LocalDateTime.Second, 0, DateTimeExKind.Local);
			// In month view a click picks a day, so the calendar closes. Clicks in year or decade
			// view leave the popup open.
			if (m_Calendar.DisplayMode == CalendarMode.Month && dtp.m_popupIsOpened)
				dtp.IsCalendarOpen = false;
		}

		/// <summary>
		/// Manages close, open IsCalendarOpen flag
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void OnShowHidePopupCommand(Object sender, ExecutedRoutedEventArgs e)
		{
			DateTimePicker dtp = sender as DateTimePicker;
			if (dtp == null) return;
			// ^= true inverts each flag. Opening this way runs IsCalendarOpenChanged, which loads
			// Value's date into the calendar.
			dtp.IsCalendarOpen ^= true;
			dtp.IsToggleButtonPressed ^= true;
		}
		#endregion
		#endregion

	}

}
