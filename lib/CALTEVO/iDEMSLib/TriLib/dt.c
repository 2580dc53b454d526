/* Delaunay triangulations kept by handle, shared by TriLib and TriLibg: qhull triangulates, the grid walk interpolates. */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <libqhull_r/qhull_ra.h>
#include "dt.h"

static dt_t **handles;
static int nhandles;

int CreateDT(void)
{
	int h;
	dt_t **grown;

	for (h = 0; h < nhandles && handles[h] != NULL; h++)
		;
	if (h == nhandles) {
		grown = realloc(handles, (nhandles + 16) * sizeof(dt_t *));
		if (grown == NULL)
			return -1;
		memset(grown + nhandles, 0, 16 * sizeof(dt_t *));
		handles = grown;
		nhandles += 16;
	}
	handles[h] = calloc(1, sizeof(dt_t));
	return handles[h] == NULL ? -1 : h + 1;
}

dt_t *dt_get(int handle)
{
	return (handle < 1 || handle > nhandles) ? NULL : handles[handle - 1];
}

int dt_free(int handle)
{
	dt_t *dt = dt_get(handle);

	if (dt == NULL)
		return -1;
	free(dt->pts);
	free(dt->tri);
	free(dt);
	handles[handle - 1] = NULL;
	return 0;
}

static double dt_x(const dt_t *dt, int i)
{
	double v;

	memcpy(&v, dt->pts + i * dt->stride, sizeof(v));
	return v;
}

static double dt_y(const dt_t *dt, int i)
{
	double v;

	memcpy(&v, dt->pts + i * dt->stride + sizeof(double), sizeof(v));
	return v;
}

/* Takes a copy of the points; a former triangulation is dropped. Gives the number of points, or -1. */
int dt_init(dt_t *dt, const void *pts, int npts, size_t stride)
{
	unsigned char *copy;

	if (npts < 0 || (pts == NULL && npts > 0))
		return -1;
	copy = malloc(npts * stride + 1);
	if (copy == NULL)
		return -1;
	memcpy(copy, pts, npts * stride);
	free(dt->pts);
	free(dt->tri);
	dt->pts = copy;
	dt->stride = stride;
	dt->npts = npts;
	dt->tri = NULL;
	dt->ntri = 0;
	return npts;
}

/* Delaunay triangulation of the points by qhull (options of qdelaunay, triangulated output). Gives the number of
   triangles, or -1 when the points span no triangle. */
int TriangulateDT(int handle)
{
	dt_t *dt = dt_get(handle);
	qhT qh_qh;
	qhT *qh = &qh_qh;
	coordT *coords;
	facetT *facet;
	vertexT *vertex, **vertexp;
	FILE *errors;
	int i, n, v[3], curlong, totlong, *tri;
	double area;

	if (dt == NULL)
		return -1;
	free(dt->tri);
	dt->tri = NULL;
	dt->ntri = 0;
	if (dt->npts < 3)
		return -1;
	coords = malloc(2 * dt->npts * sizeof(coordT));
	if (coords == NULL)
		return -1;
	for (i = 0; i < dt->npts; i++) {
		coords[2 * i] = dt_x(dt, i);
		coords[2 * i + 1] = dt_y(dt, i);
	}
	errors = fopen("/dev/null", "w");
	qh_zero(qh, errors);
	if (qh_new_qhull(qh, 2, dt->npts, coords, False, "qhull d Qt Qbb Qc Qz", NULL, errors) == 0) {
		tri = malloc(3 * qh->num_facets * sizeof(int) + 1);
		FORALLfacets {
			if (tri == NULL || facet->upperdelaunay)
				continue;
			n = 0;
			FOREACHvertex_(facet->vertices) {
				if (n < 3)
					v[n] = qh_pointid(qh, vertex->point);
				n++;
			}
			if (n != 3 || v[0] < 0 || v[1] < 0 || v[2] < 0 || v[0] >= dt->npts || v[1] >= dt->npts || v[2] >= dt->npts)
				continue;
			area = (dt_x(dt, v[1]) - dt_x(dt, v[0])) * (dt_y(dt, v[2]) - dt_y(dt, v[0]))
				- (dt_x(dt, v[2]) - dt_x(dt, v[0])) * (dt_y(dt, v[1]) - dt_y(dt, v[0]));
			if (area == 0.0)
				continue;
			tri[3 * dt->ntri] = v[0];
			tri[3 * dt->ntri + 1] = area > 0 ? v[1] : v[2];
			tri[3 * dt->ntri + 2] = area > 0 ? v[2] : v[1];
			dt->ntri++;
		}
		dt->tri = tri;
	}
	qh_freeqhull(qh, !qh_ALL);
	qh_memfreeshort(qh, &curlong, &totlong);
	if (errors != NULL)
		fclose(errors);
	free(coords);
	return dt->ntri > 0 ? dt->ntri : -1;
}

/* The range of grid indices k with origin + k * step inside [lo, hi], clipped to 0..count-1. */
static void grid_range(double lo, double hi, double origin, double step, int count, int *first, int *last)
{
	double a = (lo - origin) / step, b = (hi - origin) / step, eps = 1e-9;

	*first = (int)fmax(0.0, ceil(fmin(a, b) - eps));
	*last = (int)fmin(count - 1.0, floor(fmax(a, b) + eps));
}

/* Walks the grid nodes (xs + col * dx, ys + row * dy) through the triangles: each node inside a triangle goes to cell
   once, with its barycentric weights; triangles larger than maxarea (when > 0) or with a void point are left out;
   the nodes no triangle covers go to empty. Gives the number of covered nodes, or -1. */
int dt_interpolate(dt_t *dt, double xs, double ys, double dx, double dy, int cols, int rows, int bufwidth, double maxarea,
	const unsigned char *void_pts, dt_cell_fn cell, dt_void_fn empty, void *ctx)
{
	unsigned char *covered;
	int t, r, c, r0, r1, c0, c1, count = 0;
	const int *v;
	double x[3], y[3], w[3], area2, px, py;

	if (dt->ntri == 0 || cols < 0 || rows < 0 || bufwidth < cols || dx == 0.0 || dy == 0.0)
		return -1;
	covered = calloc((size_t)cols * rows + 1, 1);
	if (covered == NULL)
		return -1;
	for (t = 0; t < dt->ntri; t++) {
		v = dt->tri + 3 * t;
		for (c = 0; c < 3; c++) {
			x[c] = dt_x(dt, v[c]);
			y[c] = dt_y(dt, v[c]);
		}
		area2 = (x[1] - x[0]) * (y[2] - y[0]) - (x[2] - x[0]) * (y[1] - y[0]);
		if ((maxarea > 0.0 && area2 / 2 > maxarea) || (void_pts != NULL && (void_pts[v[0]] || void_pts[v[1]] || void_pts[v[2]])))
			continue;
		grid_range(fmin(x[0], fmin(x[1], x[2])), fmax(x[0], fmax(x[1], x[2])), xs, dx, cols, &c0, &c1);
		grid_range(fmin(y[0], fmin(y[1], y[2])), fmax(y[0], fmax(y[1], y[2])), ys, dy, rows, &r0, &r1);
		for (r = r0; r <= r1; r++) {
			py = ys + r * dy;
			for (c = c0; c <= c1; c++) {
				if (covered[(size_t)r * cols + c])
					continue;
				px = xs + c * dx;
				w[0] = ((x[1] - px) * (y[2] - py) - (x[2] - px) * (y[1] - py)) / area2;
				w[1] = ((x[2] - px) * (y[0] - py) - (x[0] - px) * (y[2] - py)) / area2;
				w[2] = 1.0 - w[0] - w[1];
				if (w[0] < -1e-9 || w[1] < -1e-9 || w[2] < -1e-9)
					continue;
				covered[(size_t)r * cols + c] = 1;
				cell(ctx, (size_t)r * bufwidth + c, v, w);
				count++;
			}
		}
	}
	for (r = 0; r < rows && empty != NULL; r++)
		for (c = 0; c < cols; c++)
			if (!covered[(size_t)r * cols + c])
				empty(ctx, (size_t)r * bufwidth + c);
	free(covered);
	return count;
}
