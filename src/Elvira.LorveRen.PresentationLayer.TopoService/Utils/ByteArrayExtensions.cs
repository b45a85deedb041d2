/*
 * Reads a struct of type T from the start of a byte array. The array is pinned so its address
 * stays fixed, marshalled from that address, then unpinned. It must hold at least the struct's
 * marshalled size.
 */
using System.Runtime.InteropServices;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Utils
{
    public static class ByteArrayExtensions
    {
        public static T ToStruct<T>(this byte[] bytes) where T : struct
        {
            var handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            var theStructure = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            handle.Free();
            return theStructure;
        }
    }
}
