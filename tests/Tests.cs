/*
 * Checks the wrapper calls against tiny hand-worked images: each test allocates buffers, runs one
 * operation, asserts its status, then reads the output back through Read, which also frees it.
 */
#:package xunit.v3@3.2.2
#:project ../src/NVPP.csproj
using System.Runtime.InteropServices;
using GASS.CUDA.Types;
using NVPP;
using Xunit;
using static NVPP.NvppStatus;
using static NVPP.NVPPWrapper;

public class WrapperTests
{
    static CUdeviceptr Image(int width, int height, params byte[] pixels)
    {
        int pitch = 0;
        var buffer = Malloc_C1(width, height, ref pitch);
        Marshal.Copy(pixels, 0, buffer.Pointer, pixels.Length);
        return buffer;
    }

    /// <summary>
    /// Copies from the buffer start, ignoring pitch, then frees the buffer, so it cannot be read
    /// again.
    /// </summary>
    static byte[] Read(CUdeviceptr buffer, int length)
    {
        var bytes = new byte[length];
        Marshal.Copy(buffer.Pointer, bytes, 0, length);
        Free(buffer);
        return bytes;
    }

    [Fact]
    public void SetFillsPixelsInMemoryOrder()
    {
        int pitch = 0;
        var image = Malloc_C4(2, 1, ref pitch);
        // On a little-endian host 0x04030201 is stored as bytes 1, 2, 3, 4 in each of the two
        // pixels.
        Assert.Equal(NVPP_SUCCESS, Set_C4(0x04030201, image, pitch, new NvppiSize(2, 1)));
        Assert.Equal(new byte[] { 1, 2, 3, 4, 1, 2, 3, 4 }, Read(image, 8));
    }

    [Fact]
    public void ResizeScalesSourceRoiAndKeepsUnmappedPixels()
    {
        var src = Image(2, 2, 1, 2, 3, 4);
        var dst = Image(3, 4, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9);
        // The ROI is source column 1, holding 2 and 4; doubling it gives a 2x4 block, so
        // destination column 2 keeps 9.
        Assert.Equal(NVPP_SUCCESS, Resize(src, new NvppiSize(2, 2), 2, new NvppiRect(1, 0, 1, 2), dst, 3, new NvppiSize(3, 4), 2, 2, 0));
        Assert.Equal(NVPP_RESIZE_FACTOR_ERROR, Resize(src, default, 2, default, dst, 3, default, 0, 1, 0));
        Assert.Equal(new byte[] { 2, 2, 9, 2, 2, 9, 4, 4, 9, 4, 4, 9 }, Read(dst, 12));
    }

    [Fact]
    public void RotateTurnsShiftsAndKeepsUnmappedPixels()
    {
        var dst = Image(3, 1, 9, 9, 9);
        // The turned and shifted pixels 2 and 4 fill the first two places; the third has no source
        // pixel and keeps 9.
        Assert.Equal(NVPP_SUCCESS, Rotate(Image(2, 2, 1, 2, 3, 4), new NvppiSize(2, 2), 2, new NvppiRect(0, 0, 2, 2), dst, 3, new NvppiRect(0, 0, 3, 1), 90, 0, 1, 0));
        Assert.Equal(new byte[] { 2, 4, 9 }, Read(dst, 3));
    }

    [Fact]
    public void ErodeTakesMinimumUnderMaskInsideRoi()
    {
        var dst = Image(3, 1);
        // With anchor 1 the mask takes only the two neighbours and skips those outside the ROI,
        // giving 1, then min(3, 2) = 2, then 1.
        Assert.Equal(NVPP_SUCCESS, Erode(Image(3, 1, 3, 1, 2), 3, dst, 3, new NvppiSize(3, 1), Image(3, 1, 1, 0, 1), new NvppiSize(3, 1), new NvppiPoint(1, 0)));
        Assert.Equal(new byte[] { 1, 2, 1 }, Read(dst, 3));
    }

    [Fact]
    public void TransposeSwapsRowsAndColumns()
    {
        var dst = Image(2, 3);
        Assert.Equal(NVPP_SUCCESS, Transpose(Image(3, 2, 1, 2, 3, 4, 5, 6), 3, dst, 2, new NvppiSize(3, 2)));
        Assert.Equal(new byte[] { 1, 4, 2, 5, 3, 6 }, Read(dst, 6));
    }

    [Fact]
    public void HistogramCountsPixelsBetweenEvenLevels()
    {
        var src = Image(4, 1, 0, 5, 10, 20);
        CUdeviceptr histogram = Image(8, 1), levels = Image(12, 1);
        // Levels 0, 10, 20 make bins [0,10) holding 0 and 5 and [10,20) holding 10, while the
        // pixel 20 falls in neither bin.
        Assert.Equal(NVPP_SUCCESS, Histogram(src, 4, new NvppiSize(4, 1), histogram, levels, 3, 0, 20));
        Assert.Equal(NVPP_HISTO_NUMBER_OF_LEVELS_ERROR, Histogram(src, 4, default, histogram, levels, 1, 0, 20));
        Assert.Equal(new[] { 0, 10, 20 }, MemoryMarshal.Cast<byte, int>(Read(levels, 12)).ToArray());
        Assert.Equal(new[] { 2, 1 }, MemoryMarshal.Cast<byte, int>(Read(histogram, 8)).ToArray());
    }
}
