/* TriLibg.dll (TriLibgImport): Delaunay triangulation of points (InputPoint) and interpolation of registered value
   buffers onto grids. */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include "dt.h"

/* As iDEMS' TriLibg/InputPoint.cs. */
typedef struct {
	double x, y;
} InputPoint;

_Static_assert(sizeof(InputPoint) == 16, "layout of InputPoint.cs");

/* eDataType */
enum { DTUCHAR, DTUSHORT, DTINT32, DTDOUBLE, DTFLOAT };

/* A registered buffer: one input value per point (and its null value at index null_index), one output value per cell. */
typedef struct {
	int in_type, out_type, nearest, output;
	const void *in;
	void *out;
	double null_value;
} buffer_t;

/* The buffers of a handle; z (when registered) marks the points whose value is null as void. */
typedef struct {
	int count;
	buffer_t *buffers;
	int z;			/* number of the z buffer, 0 for none */
	unsigned char *void_pts;
} registry_t;

static double get(int type, const void *buf, size_t i)
{
	switch (type) {
	case DTUCHAR:
		return ((const uint8_t *)buf)[i];
	case DTUSHORT:
		return ((const uint16_t *)buf)[i];
	case DTINT32:
		return ((const int32_t *)buf)[i];
	case DTDOUBLE:
		return ((const double *)buf)[i];
	default:
		return ((const float *)buf)[i];
	}
}

/* Stores v in the output type: rounded and held to the range of an integer type. */
static void put(int type, void *buf, size_t i, double v)
{
	switch (type) {
	case DTUCHAR:
		((uint8_t *)buf)[i] = (uint8_t)fmin(fmax(round(v), 0), UINT8_MAX);
		break;
	case DTUSHORT:
		((uint16_t *)buf)[i] = (uint16_t)fmin(fmax(round(v), 0), UINT16_MAX);
		break;
	case DTINT32:
		((int32_t *)buf)[i] = (int32_t)fmin(fmax(round(v), INT32_MIN), INT32_MAX);
		break;
	case DTDOUBLE:
		((double *)buf)[i] = v;
		break;
	default:
		((float *)buf)[i] = (float)v;
	}
}

static registry_t *registry(int handle)
{
	dt_t *dt = dt_get(handle);

	if (dt != NULL && dt->extra == NULL)
		dt->extra = calloc(1, sizeof(registry_t));
	return dt == NULL ? NULL : dt->extra;
}

static int add(int handle, int in_type, int out_type, int nearest, int output, const void *in, void *out, uint32_t null_index)
{
	registry_t *reg = registry(handle);
	buffer_t *grown;

	if (reg == NULL || in == NULL || (output && out == NULL) || in_type < DTUCHAR || in_type > DTFLOAT || out_type < DTUCHAR || out_type > DTFLOAT)
		return -1;
	grown = realloc(reg->buffers, (reg->count + 1) * sizeof(buffer_t));
	if (grown == NULL)
		return -1;
	reg->buffers = grown;
	grown += reg->count++;
	grown->in_type = in_type;
	grown->out_type = out_type;
	grown->nearest = nearest;
	grown->output = output;
	grown->in = in;
	grown->out = out;
	grown->null_value = get(in_type, in, null_index);
	return reg->count;
}

int UnregisterInterpolationBuffers(int handle)
{
	registry_t *reg = registry(handle);

	if (reg == NULL)
		return -1;
	free(reg->buffers);
	free(reg->void_pts);
	reg->buffers = NULL;
	reg->void_pts = NULL;
	reg->count = 0;
	reg->z = 0;
	return 0;
}

int FreeDT(int handle)
{
	if (UnregisterInterpolationBuffers(handle) < 0)
		return -1;
	free(dt_get(handle)->extra);
	return dt_free(handle);
}

int InitializeDT(int handle, const InputPoint *pts, int npts)
{
	dt_t *dt = dt_get(handle);

	return dt == NULL ? -1 : dt_init(dt, pts, npts, sizeof(InputPoint));
}

/* A buffer of input values (one per point) to interpolate linearly, or to take from the nearest point, into out.
   in[null_index] is its null value: cells outside the triangles get it, and so do cells of a triangle with a null
   value at a point (linear only). Gives the number of buffers registered, or -1. */
int RegisterInterpolationBuffer(int handle, int in_type, int out_type, int nearest, const void *in, void *out, uint32_t null_index)
{
	return add(handle, in_type, out_type, nearest, 1, in, out, null_index);
}

/* The z values (double) of the points: a point whose z is the null value z[null_index] is void, and no cell of a
   triangle at a void point is interpolated in any buffer. With output, z is also interpolated into out (double). */
int RegisterZInterpolationBuffer(int handle, int output, const double *in, double *out, uint32_t null_index)
{
	registry_t *reg = registry(handle);
	int count = add(handle, DTDOUBLE, DTDOUBLE, 0, output, in, out, null_index);

	if (count > 0)
		reg->z = count;
	return count;
}

static void cell(void *ctx, size_t out, const int v[3], const double w[3])
{
	const registry_t *reg = ctx;
	const buffer_t *b;
	double a[3];
	int k, n = w[0] >= w[1] && w[0] >= w[2] ? 0 : (w[1] >= w[2] ? 1 : 2);

	for (b = reg->buffers; b < reg->buffers + reg->count; b++) {
		if (!b->output)
			continue;
		for (k = 0; k < 3; k++)
			a[k] = get(b->in_type, b->in, v[k]);
		if (b->nearest)
			put(b->out_type, b->out, out, a[n]);
		else if (a[0] == b->null_value || a[1] == b->null_value || a[2] == b->null_value)
			put(b->out_type, b->out, out, b->null_value);
		else
			put(b->out_type, b->out, out, w[0] * a[0] + w[1] * a[1] + w[2] * a[2]);
	}
}

static void empty(void *ctx, size_t out)
{
	const registry_t *reg = ctx;
	const buffer_t *b;

	for (b = reg->buffers; b < reg->buffers + reg->count; b++)
		if (b->output)
			put(b->out_type, b->out, out, b->null_value);
}

/* Fills every output buffer at the grid nodes (xs + col * dx, ys + row * dy), rows bufwidth cells apart; triangles
   larger than maxarea (when > 0) are left out. Gives the number of cells inside the triangles, or -1. */
int InterpolateBuffers(int handle, double xs, double ys, double dx, double dy, int cols, int rows, int bufwidth, double maxarea)
{
	dt_t *dt = dt_get(handle);
	registry_t *reg = registry(handle);
	unsigned char *void_pts = NULL;
	int i;

	if (dt == NULL || reg == NULL)
		return -1;
	if (reg->z > 0) {
		void_pts = realloc(reg->void_pts, dt->npts + 1);
		if (void_pts == NULL)
			return -1;
		reg->void_pts = void_pts;
		for (i = 0; i < dt->npts; i++)
			void_pts[i] = ((const double *)reg->buffers[reg->z - 1].in)[i] == reg->buffers[reg->z - 1].null_value;
	}
	return dt_interpolate(dt, xs, ys, dx, dy, cols, rows, bufwidth, maxarea, void_pts, cell, empty, reg);
}
