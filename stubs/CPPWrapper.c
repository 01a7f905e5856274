// Stand-in for CPPWrapper.dll and the GPU: buffers live in host memory and each call runs on the CPU.
#include <math.h>
#include <stdlib.h>
#include <string.h>

typedef unsigned char u8;
typedef struct { int width, height; } Size;
typedef struct { int x, y, width, height; } Rect;
typedef struct { int x, y; } Point;

#define EACH(w, h) for (int y = 0; y < (h); y++) for (int x = 0; x < (w); x++)

static int in(Rect r, int x, int y) { return x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height; }

u8 *Malloc_C1(int width, int height, int *pitch) { *pitch = width; return malloc(width * height); }
u8 *Malloc_C4(int width, int height, int *pitch) { *pitch = width * 4; return malloc(width * height * 4); }
void Free(u8 *buffer) { free(buffer); }

int Set_C4(int value, u8 *buf, int pitch, Size s)
{
    EACH(s.width, s.height) memcpy(buf + y * pitch + x * 4, &value, 4);
    return 0;
}

int Resize(u8 *src, Size srcSize, int sp, Rect sr, u8 *dst, int dp, Size ds, double xf, double yf, int interp)
{
    if (xf <= 0 || yf <= 0) return -17;
    EACH(ds.width, ds.height) {
        int sx = lround(sr.x + (x + .5) / xf - .5), sy = lround(sr.y + (y + .5) / yf - .5);
        if (in(sr, sx, sy)) dst[y * dp + x] = src[sy * sp + sx];
    }
    return 0;
}

int Rotate(u8 *src, Size srcSize, int sp, Rect sr, u8 *dst, int dp, Rect dr, double angle, double xs, double ys, int interp)
{
    double c = cos(angle * M_PI / 180), s = sin(angle * M_PI / 180);
    for (int y = dr.y; y < dr.y + dr.height; y++)
        for (int x = dr.x; x < dr.x + dr.width; x++) {
            int sx = lround(c * (x - xs) - s * (y - ys)), sy = lround(s * (x - xs) + c * (y - ys));
            if (in(sr, sx, sy)) dst[y * dp + x] = src[sy * sp + sx];
        }
    return 0;
}

int Erode(u8 *src, int sp, u8 *dst, int dp, Size r, u8 *mask, Size ms, Point anchor)
{
    EACH(r.width, r.height) {
        int v = 255;
        for (int j = 0; j < ms.height; j++)
            for (int i = 0; i < ms.width; i++) {
                int sx = x + i - anchor.x, sy = y + j - anchor.y;
                if (mask[j * ms.width + i] && in((Rect){0, 0, r.width, r.height}, sx, sy) && src[sy * sp + sx] < v) v = src[sy * sp + sx];
            }
        dst[y * dp + x] = v;
    }
    return 0;
}

int Transpose(u8 *src, int sp, u8 *dst, int dp, Size r)
{
    EACH(r.width, r.height) dst[x * dp + y] = src[y * sp + x];
    return 0;
}

int Histogram(u8 *src, int sp, Size r, int *hist, int *levels, int n, int lower, int upper)
{
    if (n < 2) return -11;
    for (int i = 0; i < n; i++) levels[i] = lower + i * (upper - lower) / (n - 1);
    memset(hist, 0, (n - 1) * sizeof(int));
    EACH(r.width, r.height)
        for (int k = 0; k < n - 1; k++) hist[k] += levels[k] <= src[y * sp + x] && src[y * sp + x] < levels[k + 1];
    return 0;
}
