/*
 * Ownership helpers for native memory handed out during string marshalling. marshal_context keeps
 * a linked list of owned objects, and its Dispose calls Dispose on each entry that implements
 * IDisposable and skips the rest. The two string buffer classes copy a managed string into native
 * memory and write its address into a caller-supplied char** slot. They free that memory on
 * Dispose or, if never disposed, from the finalizer. UnmanagedPointerHolder releases its sbyte*
 * the same two ways through Module1.FreeNativeMemory. A pointer written out stays usable only
 * until its owner is disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal class context_node_base
    {
        public static bool _Needs_Context = true;

        public context_node_base()
        {
        }
    }

    internal class marshal_context : IDisposable
    {
        /// <summary>
        /// Entries are disposed in insertion order. The list is never cleared, so disposing the
        /// context a second time disposes every entry again.
        /// </summary>
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        public marshal_context()
        {
        }

        private void ReleaseAll()
        {
            foreach (object clean_up in _clean_up_list)
            {
                IDisposable _clean_up = clean_up as IDisposable;
                if (_clean_up != null)
                {
                    _clean_up.Dispose();
                }
            }
        }

        /// <summary>
        /// Only the explicit path releases entries. The class has no finalizer, so a context that
        /// is never disposed leaves each entry to its own finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseAll();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public class EmptyScopeOne
        {
            public EmptyScopeOne()
            {
            }
        }

        public class EmptyScopeTwo
        {
            public EmptyScopeTwo()
            {
            }
        }

        public class EmptyScopeThree
        {
            public EmptyScopeThree()
            {
            }
        }

        public class EmptyScopeFour
        {
            public EmptyScopeFour()
            {
            }
        }
    }

    internal class UnmanagedPointerHolder : context_node_base, IDisposable
    {
        private unsafe sbyte* _ptr;

        ~UnmanagedPointerHolder()
        {
            Dispose(false);
        }

        private unsafe void FreeOnFinalize()
        {
            Module1.FreeNativeMemory((void*)_ptr);
        }

        /// <summary>
        /// The explicit path sets _ptr to null after freeing, so a later call passes a null
        /// pointer. The finalizer path frees without clearing.
        /// </summary>
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                Module1.FreeNativeMemory((void*)_ptr);
                _ptr = null;
            }
            else
            {
                FreeOnFinalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class UnicodeStringBuffer : context_node_base, IDisposable
    {
        private IntPtr _ip;

        /// <summary>
        /// Marshal.StringToHGlobalUni copies the string as null-terminated UTF-16 into HGlobal
        /// memory. A null string yields IntPtr.Zero, which is written out as a null pointer.
        /// </summary>
        public unsafe UnicodeStringBuffer(char** _to_object, string _from_object)
        {
            IntPtr ip = Marshal.StringToHGlobalUni(_from_object);
            _ip = ip;
            *_to_object = (char*)_ip.ToPointer();
        }

        ~UnicodeStringBuffer()
        {
            Dispose(false);
        }

        private void FreeOnFinalize()
        {
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
            }
        }

        /// <summary>
        /// Zeroing _ip after FreeHGlobal turns any later Dispose into a no-op instead of a second
        /// free.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_ip != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(_ip);
                    _ip = IntPtr.Zero;
                }
            }
            else
            {
                FreeOnFinalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class BstrStringBuffer : context_node_base, IDisposable
    {
        private IntPtr _ip;

        /// <summary>
        /// Marshal.StringToBSTR allocates a length-prefixed BSTR, and the pointer handed out
        /// addresses its character data. That memory must be released with FreeBSTR, not
        /// FreeHGlobal.
        /// </summary>
        public unsafe BstrStringBuffer(char** _to_object, string from)
        {
            IntPtr ip = Marshal.StringToBSTR(from);
            _ip = ip;
            *_to_object = (char*)_ip.ToPointer();
        }

        ~BstrStringBuffer()
        {
            Dispose(false);
        }

        private void FreeOnFinalize()
        {
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeBSTR(_ip);
            }
        }

        /// <summary>
        /// As in UnicodeStringBuffer, the zero check and the reset keep repeated Dispose calls from
        /// freeing the BSTR twice.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_ip != IntPtr.Zero)
                {
                    Marshal.FreeBSTR(_ip);
                    _ip = IntPtr.Zero;
                }
            }
            else
            {
                FreeOnFinalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
