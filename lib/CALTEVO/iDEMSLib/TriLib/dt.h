/* Delaunay triangulations kept by handle, shared by TriLib and TriLibg: qhull triangulates, the grid walk interpolates. */
#ifndef DT_H
#define DT_H

#include <stddef.h>

/* A triangulation: copies of the caller's point records (each starts with double x, y) and its triangles. */
typedef struct dt {
	int npts;
	size_t stride;
	unsigned char *pts;
	int ntri;
	int *tri;		/* 3 point indices per triangle, counter-clockwise */
	void *extra;		/* the library's own data for this handle */
} dt_t;

/* Called for each grid cell inside a triangle: out = row * bufwidth + col, v = its vertices, w = their weights. */
typedef void (*dt_cell_fn)(void *ctx, size_t out, const int v[3], const double w[3]);
/* Called for each grid cell that no triangle covers. */
typedef void (*dt_void_fn)(void *ctx, size_t out);

/* Entry points both libraries share: a new handle (-1 when none can be had); the triangulation of the handle's points. */
int CreateDT(void);
int TriangulateDT(int handle);

dt_t *dt_get(int handle);
int dt_free(int handle);
int dt_init(dt_t *dt, const void *pts, int npts, size_t stride);
int dt_interpolate(dt_t *dt, double xs, double ys, double dx, double dy, int cols, int rows, int bufwidth, double maxarea,
	const unsigned char *void_pts, dt_cell_fn cell, dt_void_fn empty, void *ctx);

#endif
