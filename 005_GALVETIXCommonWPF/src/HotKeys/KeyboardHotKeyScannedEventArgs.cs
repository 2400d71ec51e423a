namespace GALVETIX.Common.WPF.HotKeys {
    /// <summary>
    /// Аргументы сбора новой комбинаци клавиатурных клавиш
    /// </summary>
    public class KeyboardHotKeyScannedEventArgs : KeyboardHotKeyEventArgs {

        /// <param name="hotKey">Клавиатурные кнопки</param>
        /// <param name="scanCancelled">Cбор клавиатурных кнопок был отменен</param>
        public KeyboardHotKeyScannedEventArgs( KeyboardHotKey hotKey, bool scanCancelled ) : base( hotKey, true ) { 
            // Fixed at construction; handlers can read whether capturing was cancelled but cannot
            // change it.
            this.ScanCancelled = scanCancelled;
            // Starts false, so capturing stops after this event unless a handler sets it to true.
            this.ContinueScan = false;
        }
        /// <summary>
        /// Cбор клавиатурных кнопок отменен
        /// </summary>
        public bool ScanCancelled { get; private set; }
        /// <summary>
        /// Продолжить сбор клавиатурных кнопок
        /// </summary>
        public bool ContinueScan { get; set; }
    }
}
