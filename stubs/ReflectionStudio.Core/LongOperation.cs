// Stand-in for the host application's long-operation helper: a wait cursor on the element until disposed.
using System;
using System.Windows;
using System.Windows.Input;

namespace ReflectionStudio.Core.Controls
{
    public class LongOperation : IDisposable
    {
        private FrameworkElement element;
        private Cursor cursor;

        public LongOperation(FrameworkElement element, string strMessage)
        {
            this.element = element;
            cursor = element.Cursor;
            element.Cursor = Cursors.Wait;
        }

        public void Dispose()
        {
            element.Cursor = cursor;
        }
    }
}
