// Stand-in for the grid library that src/ imports, written from the program's calls.
using System;

namespace Syncfusion.ComponentModel
{
    /// <summary>
    /// Base for classes that release what they hold in Dispose(bool).
    /// </summary>
    public class Disposable : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
