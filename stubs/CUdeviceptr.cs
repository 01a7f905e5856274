// Stand-in for GASS CUDA.NET's CUdeviceptr: the address of a device buffer.
namespace GASS.CUDA.Types
{
    public struct CUdeviceptr
    {
        public System.IntPtr Pointer;
    }
}
