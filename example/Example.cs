/*
 * Fills a 3x2 single-channel image row by row, transposes it into a 2x3 image, prints the status
 * and pixels, then frees both buffers.
 */
#:project ../src/NVPP.csproj
using System.Runtime.InteropServices;
using NVPP;
using static NVPP.NVPPWrapper;

int srcPitch = 0, dstPitch = 0;
var src = Malloc_C1(3, 2, ref srcPitch);
var dst = Malloc_C1(2, 3, ref dstPitch);
// Each row is written at its srcPitch offset, so any padding between rows is skipped.
for (int y = 0; y < 2; y++) Marshal.Copy(new byte[] { 1, 2, 3, 4, 5, 6 }, y * 3, src.Pointer + y * srcPitch, 3);
var status = Transpose(src, srcPitch, dst, dstPitch, new NvppiSize(3, 2));
var result = new byte[6];
for (int y = 0; y < 3; y++) Marshal.Copy(dst.Pointer + y * dstPitch, result, y * 2, 2);
Console.WriteLine($"Transpose of 3x2 [1 2 3 4 5 6]: {status}, 2x3 [{string.Join(" ", result)}]");
Free(src);
Free(dst);
