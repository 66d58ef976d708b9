/* Stands in for the native half of the application's module: the functions that Module1 declares as
   native (Module1.IsmUtilities.cs: GetPointX, GetPointY, GetPoint2D; Module1.AccessorsAndReading.cs:
   Min, Abs, IsWithinTolerance, SortWithNativeComparator). Built by the build with the machine's cc into libConceptNative.so. */
#include <math.h>
#include <stdlib.h>

/* A 2D point of the engine; a PointRecord begins with one. */
typedef struct APoint2D { double x; double y; } APoint2D;
typedef struct PointRecord { APoint2D point; } PointRecord;

/* The base layout every comparator block begins with: the elements to sort and the comparison. */
typedef int (*ElementCompare)(const void *left, const void *right);
typedef struct AComparator
{
    void *elements;
    long long count;
    long long elementSize;
    ElementCompare compare;
} AComparator;

double GetPointX(const APoint2D *point) { return point->x; }

double GetPointY(const APoint2D *point) { return point->y; }

APoint2D *GetPoint2D(PointRecord *record) { return &record->point; }

double Min(double p0, double p1) { return p0 < p1 ? p0 : p1; }

double Abs(double p0) { return fabs(p0); }

/* True when p0 and p1 differ by no more than the tolerance p2. */
unsigned char IsWithinTolerance(double p0, double p1, double p2) { return fabs(p0 - p1) <= p2; }

/* Sorts the comparator's elements in place, in the order its compare function gives. */
void SortWithNativeComparator(AComparator *p0)
{
    qsort(p0->elements, (size_t)p0->count, (size_t)p0->elementSize, p0->compare);
}
