using System.Windows;
using System.Windows.Input;

namespace GALVETIX.Common.WPF.Framework.Base
{
    /// <summary>
	/// Corresponds to the events defined in <see cref="Mouse"/>.
	/// </summary>
	public enum MouseEventProperty
	{
		/// <summary>
		/// The Mouse.GotMouseCapture event.
		/// </summary>
		GotMouseCapture = 1,
		/// <summary>
		/// The Mouse.IsMouseCaptureChanged event.
		/// </summary>
		IsMouseCapturedChanged = 2,
		/// <summary>
		/// The Mouse.IsMouseCaptureWithinChanged event.
		/// </summary>
		IsMouseCaptureWithinChanged = 3,
		/// <summary>
		/// The Mouse.IsMouseOverChanged event.
		/// </summary>
		IsMouseDirectlyOverChanged = 4,
		/// <summary>
		/// The Mouse.LostMouseCapture event.
		/// </summary>
		LostMouseCapture = 5,

		/// <summary>
		/// The UIElement.MouseDown event.
		/// </summary>
		MouseDown = 6,
		/// <summary>
		/// The Control.MouseEnter event.
		/// </summary>
		MouseEnter = 7,
		/// <summary>
		/// The Control.MouseLeave event.
		/// </summary>
		MouseLeave = 8,
		/// <summary>
		/// The Control.MouseLeftButtonDown event.
		/// </summary>
		MouseLeftButtonDown = 9,
		/// <summary>
		/// The Control.MouseLeftButtonUp event.
		/// </summary>
		MouseLeftButtonUp = 10,
		/// <summary>
		/// The UIElement.MouseMove event.
		/// </summary>
		MouseMove = 11,
		/// <summary>
		/// The Control.MouseRightButtonDown event.
		/// </summary>
		MouseRightButtonDown = 12,
		/// <summary>
		/// The Control.MouseRightButtonUp event.
		/// </summary>
		MouseRightButtonUp = 13,
		/// <summary>
		/// The UIElement.MouseUp event.
		/// </summary>
		MouseUp = 14,
		/// <summary>
		/// The UIElement.MouseWheel event.
		/// </summary>
		MouseWheel = 15,

		/// <summary>
		/// The Control.PreviewMouseDown event.
		/// </summary>
		PreviewMouseDown = 16,
		/// <summary>
		/// The Control.PreviewMouseLeftButtonDown event.
		/// </summary>
		PreviewMouseLeftButtonDown = 17,
		/// <summary>
		/// The Control.PreviewMouseLeftButtonUp event.
		/// </summary>
		PreviewMouseLeftButtonUp = 18,
		/// <summary>
		/// The Control.PreviewMouseMove event.
		/// </summary>
		PreviewMouseMove = 19,
		/// <summary>
		/// The Control.PreviewMouseRightButtonDown event.
		/// </summary>
		PreviewMouseRightButtonDown = 20,
		/// <summary>
		/// The Control.PreviewMouseRightButtonUp event.
		/// </summary>
		PreviewMouseRightButtonUp = 21,
		/// <summary>
		/// The Control.PreviewMouseUp event.
		/// </summary>
		PreviewMouseUp = 22,
		/// <summary>
		/// The Control.PreviewMouseWheel event.
		/// </summary>
		PreviewMouseWheel = 23
	}
}
