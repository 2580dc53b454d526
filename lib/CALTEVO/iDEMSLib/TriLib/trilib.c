/* TriLib.dll (TriLibImport): Delaunay triangulation of LAS points (LasPtData) interpolated onto a grid of LasData cells. */
#include <math.h>
#include <stdint.h>
#include "dt.h"

#pragma pack(push, 1)
/* As iDEMS' TriLib/LasData.cs. */
typedef struct {
	double x, y;
	int32_t z;
	uint16_t i, id;
	uint8_t red, grn, blu, nir, cls, reserved2;
	uint16_t reserved3;
} LasPtData;

typedef struct {
	int32_t z;
	uint8_t i, cls;
	uint16_t id;
} LasData;
#pragma pack(pop)

_Static_assert(sizeof(LasPtData) == 32 && sizeof(LasData) == 8, "layouts of LasData.cs");

/* eSecondaryInterp (MacroClasses.cs): which field of the cells InterpolateDTEx writes; ALL (InterpolateDT) writes
   z, intensity, class and source ID; RGB writes red, green, blue and near infrared into the four bytes after z. */
enum { IONLY, CLASS, ID, Z, RGB, ALL };

typedef struct {
	const LasPtData *pts;
	LasData *out;
	int what;
} job_t;

static void cell(void *ctx, size_t out, const int v[3], const double w[3])
{
	const job_t *job = ctx;
	LasData *d = job->out + out;
	const LasPtData *p[3] = { job->pts + v[0], job->pts + v[1], job->pts + v[2] };
	const LasPtData *nearest = p[w[0] >= w[1] && w[0] >= w[2] ? 0 : (w[1] >= w[2] ? 1 : 2)];
	uint8_t *rgbn = (uint8_t *)d + 4;
	int k;

	if (job->what == ALL || job->what == Z)
		d->z = (int32_t)lround(w[0] * p[0]->z + w[1] * p[1]->z + w[2] * p[2]->z);
	if (job->what == ALL || job->what == IONLY)
		d->i = (uint8_t)fmin(255.0, round(w[0] * p[0]->i + w[1] * p[1]->i + w[2] * p[2]->i));
	if (job->what == ALL || job->what == CLASS)
		d->cls = nearest->cls;
	if (job->what == ALL || job->what == ID)
		d->id = nearest->id;
	for (k = 0; k < 4 && job->what == RGB; k++)
		rgbn[k] = (uint8_t)round(w[0] * (&p[0]->red)[k] + w[1] * (&p[1]->red)[k] + w[2] * (&p[2]->red)[k]);
}

int FreeDT(int handle)
{
	return dt_free(handle);
}

int InitializeDT(int handle, const LasPtData *pts, int npts)
{
	dt_t *dt = dt_get(handle);

	return dt == NULL ? -1 : dt_init(dt, pts, npts, sizeof(LasPtData));
}

/* Fills the cells of the grid nodes (xs + col * dx, ys + row * dy) that lie in a triangle of at most maxarea (any when
   maxarea <= 0); rows of out are bufwidth cells apart. Other cells keep what the caller put there. Gives the number of
   cells filled, or -1. */
int InterpolateDTEx(int handle, double xs, double ys, double dx, double dy, int cols, int rows, double maxarea, LasData *out,
	int bufwidth, int secondary)
{
	dt_t *dt = dt_get(handle);
	job_t job;

	if (dt == NULL || out == NULL || secondary < IONLY || secondary > ALL)
		return -1;
	job.pts = (const LasPtData *)dt->pts;
	job.out = out;
	job.what = secondary;
	return dt_interpolate(dt, xs, ys, dx, dy, cols, rows, bufwidth, maxarea, NULL, cell, NULL, &job);
}

int InterpolateDT(int handle, double xs, double ys, double dx, double dy, int cols, int rows, double maxarea, LasData *out)
{
	return InterpolateDTEx(handle, xs, ys, dx, dy, cols, rows, maxarea, out, cols, ALL);
}
