/*
 * Supplies test-model helpers that put rebar lists into standard form, cast ISM objects to
 * narrower interfaces, create tie and straight rebars from 2D points plus an elevation, and set
 * the API's units. The Put…InStandardForm methods share one loop pattern: walk the list and call
 * PutInStandardForm on each item. The …RepForStory methods pass their two native buffers straight
 * on to model builders. GetTestSlabOutline maps each named test slab to a fixed polyline built
 * from hard-coded coordinates. CreateStories adds one story to a model for each definition it is
 * given.
 */
using System;
using System.Collections.Generic;
using Bentley.Structural.Ism.Api_4_0;
using Bentley.Structural.Concept;

internal partial class Module1
{

    #region NonIntersectingParallel

    /// <summary>
    /// Calls PutInStandardForm on every item, in list order, through an explicit enumerator. The
    /// finally block disposes the enumerator even when a call throws, so it behaves like a foreach
    /// loop. An empty list makes no calls. A null list throws at GetEnumerator, before the try
    /// block is entered.
    /// </summary>
    internal static void PutRectangleTieRebarsInStandardForm(IList<IIsmRectangleTieRebar> objectList)
    {
        IEnumerator<IIsmRectangleTieRebar> e = objectList.GetEnumerator();
        // If PutInStandardForm throws here, the remaining items are not processed and the
        // exception reaches the caller. Items already handled stay in standard form.
        try
        {
            while (e.MoveNext())
            {
                e.Current.PutInStandardForm();
            }
        }
        finally
        {
            // The null guard keeps Dispose from being called on a missing enumerator.
            // GetEnumerator either returned one or threw before the try block.
            if (e != null)
            {
                e.Dispose();
            }
        }
    }

    /// <summary>
    /// Same enumerate-and-dispose loop as the rectangle tie version, applied to spiral tie rebars.
    /// </summary>
    internal static void PutSpiralTieRebarsInStandardForm(IList<IIsmSpiralTieRebar> objectList)
    {
        IEnumerator<IIsmSpiralTieRebar> e = objectList.GetEnumerator();
        try
        {
            while (e.MoveNext())
            {
                e.Current.PutInStandardForm();
            }
        }
        finally
        {
            if (e != null)
            {
                e.Dispose();
            }
        }
    }

    /// <summary>
    /// Same loop for straight perpendicular rebars. Order follows the list, and a throwing item
    /// stops the loop after the enumerator is disposed.
    /// </summary>
    internal static void PutStraightPerpendicularRebarsInStandardForm(IList<IIsmStraightPerpendicularRebar> objectList)
    {
        IEnumerator<IIsmStraightPerpendicularRebar> e = objectList.GetEnumerator();
        try
        {
            while (e.MoveNext())
            {
                e.Current.PutInStandardForm();
            }
        }
        finally
        {
            if (e != null)
            {
                e.Dispose();
            }
        }
    }

    /// <summary>
    /// Same loop for circle parallel rebars.
    /// </summary>
    internal static void PutCircleParallelRebarsInStandardForm(IList<IIsmCircleParallelRebar> objectList)
    {
        IEnumerator<IIsmCircleParallelRebar> e = objectList.GetEnumerator();
        try
        {
            while (e.MoveNext())
            {
                e.Current.PutInStandardForm();
            }
        }
        finally
        {
            if (e != null)
            {
                e.Dispose();
            }
        }
    }

    /// <summary>
    /// Same loop for custom parallel rebars.
    /// </summary>
    internal static void PutCustomParallelRebarsInStandardForm(IList<IIsmCustomParallelRebar> objectList)
    {
        IEnumerator<IIsmCustomParallelRebar> e = objectList.GetEnumerator();
        try
        {
            while (e.MoveNext())
            {
                e.Current.PutInStandardForm();
            }
        }
        finally
        {
            if (e != null)
            {
                e.Dispose();
            }
        }
    }

    /// <summary>
    /// Same loop for grid parallel rebars.
    /// </summary>
    internal static void PutGridParallelRebarsInStandardForm(IList<IIsmGridParallelRebar> objectList)
    {
        IEnumerator<IIsmGridParallelRebar> e = objectList.GetEnumerator();
        try
        {
            while (e.MoveNext())
            {
                e.Current.PutInStandardForm();
            }
        }
        finally
        {
            if (e != null)
            {
                e.Dispose();
            }
        }
    }

    /// <summary>
    /// Same loop for layer parallel rebars.
    /// </summary>
    internal static void PutLayerParallelRebarsInStandardForm(IList<IIsmLayerParallelRebar> objectList)
    {
        IEnumerator<IIsmLayerParallelRebar> e = objectList.GetEnumerator();
        try
        {
            while (e.MoveNext())
            {
                e.Current.PutInStandardForm();
            }
        }
        finally
        {
            if (e != null)
            {
                e.Dispose();
            }
        }
    }

    /// <summary>
    /// Same loop for rectangle parallel rebars.
    /// </summary>
    internal static void PutRectangleParallelRebarsInStandardForm(IList<IIsmRectangleParallelRebar> objectList)
    {
        IEnumerator<IIsmRectangleParallelRebar> e = objectList.GetEnumerator();
        try
        {
            while (e.MoveNext())
            {
                e.Current.PutInStandardForm();
            }
        }
        finally
        {
            if (e != null)
            {
                e.Dispose();
            }
        }
    }

    /// <summary>
    /// Same loop for concentrated surface rebars.
    /// </summary>
    internal static void PutConcentratedSurfaceRebarsInStandardForm(IList<IIsmConcentratedSurfaceRebar> objectList)
    {
        IEnumerator<IIsmConcentratedSurfaceRebar> e = objectList.GetEnumerator();
        try
        {
            while (e.MoveNext())
            {
                e.Current.PutInStandardForm();
            }
        }
        finally
        {
            if (e != null)
            {
                e.Dispose();
            }
        }
    }

    /// <summary>
    /// Same loop for area surface rebars.
    /// </summary>
    internal static void PutAreaSurfaceRebarsInStandardForm(IList<IIsmAreaSurfaceRebar> objectList)
    {
        IEnumerator<IIsmAreaSurfaceRebar> e = objectList.GetEnumerator();
        try
        {
            while (e.MoveNext())
            {
                e.Current.PutInStandardForm();
            }
        }
        finally
        {
            if (e != null)
            {
                e.Dispose();
            }
        }
    }

    /// <summary>
    /// Tries a direct interface cast. A failed cast is caught and turned into null, so callers test
    /// for null instead of catching exceptions. A null input also yields null, because casting null
    /// succeeds.
    /// </summary>
    internal static IIsmStory AsStory(IIsmObject obj)
    {
        IIsmStory result;
        try
        {
            result = (IIsmStory)obj;
        }
        catch (InvalidCastException)
        {
            // Only InvalidCastException is caught. Any other exception from the cast still
            // propagates.
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Unlike AsStory, a failed cast is rethrown rather than mapped to null. A caller passing a
    /// non-constant section gets an InvalidCastException, and a null section comes back as null.
    /// </summary>
    internal static IIsmConstantSection AsConstantSection(IIsmSection obj)
    {
        IIsmConstantSection result;
        try
        {
            result = (IIsmConstantSection)obj;
        }
        catch (InvalidCastException)
        {
            throw;
        }
        return result;
    }

    /// <summary>
    /// Casts a 2D curve to a polyline. A failed cast is rethrown, so the caller must know the curve
    /// is a polyline or handle InvalidCastException.
    /// </summary>
    internal static IIsmPolyline2D AsPolyline2D(IIsmCurve2D obj)
    {
        IIsmPolyline2D result;
        try
        {
            result = (IIsmPolyline2D)obj;
        }
        catch (InvalidCastException)
        {
            throw;
        }
        return result;
    }

    /// <summary>
    /// Null-returning cast like AsStory. A non-rebar object or a null input gives null.
    /// </summary>
    internal static IIsmRebar AsRebar(IIsmObject obj)
    {
        IIsmRebar result;
        try
        {
            result = (IIsmRebar)obj;
        }
        catch (InvalidCastException)
        {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Passes each 2D point, together with the same elevation value, to IsmUtil.To3D. It then hands
    /// both 3D points and the remaining arguments unchanged to CreateOpenUTieRebar.
    /// </summary>
    internal static IIsmOpenUTieRebar CreateOpenUTieRebarAtElevation(IIsmSpanningMember member, IIsmPoint2D startPoint, IIsmPoint2D endPoint, double elevation, double spacing, double depth, double width, IIsmRebarMaterial rebarMat)
    {
        return CreateOpenUTieRebar(member, IsmUtil.To3D(startPoint, elevation), IsmUtil.To3D(endPoint, elevation), spacing, depth, width, rebarMat);
    }

    /// <summary>
    /// Same 2D-to-3D lifting as the open U tie helper, but delegates to CreateRectangleTieRebar
    /// with the same spacing, depth, width and material.
    /// </summary>
    internal static IIsmRectangleTieRebar CreateRectangleTieRebarAtElevation(IIsmSpanningMember member, IIsmPoint2D startPoint, IIsmPoint2D endPoint, double elevation, double spacing, double depth, double width, IIsmRebarMaterial rebarMat)
    {
        return CreateRectangleTieRebar(member, IsmUtil.To3D(startPoint, elevation), IsmUtil.To3D(endPoint, elevation), spacing, depth, width, rebarMat);
    }

    /// <summary>
    /// Takes a single length instead of depth and width, and forwards it with spacing and material
    /// to CreateStraightRebar after lifting both points with To3D.
    /// </summary>
    internal static IIsmStraightPerpendicularRebar CreateStraightPerpendicularRebarAtElevation(IIsmSpanningMember member, IIsmPoint2D startPoint, IIsmPoint2D endPoint, double elevation, double spacing, double length, IIsmRebarMaterial rebarMat)
    {
        return CreateStraightRebar(member, IsmUtil.To3D(startPoint, elevation), IsmUtil.To3D(endPoint, elevation), spacing, length, rebarMat);
    }
    #endregion NonIntersectingParallel

    #region EnglishMetric

    /// <summary>
    /// Sets meter, newton, kilogram, radian and Celsius on the object returned by IsmApi.GetApi().
    /// Numbers passed to later calls through that object are read in these units, so call it before
    /// building geometry.
    /// </summary>
    internal static void SetMetricApiUnits()
    {
        IsmApi.GetApi().SetApiUnits(IsmLengthUnit.METER, IsmForceUnit.NEWTON, IsmMassUnit.KILOGRAM, IsmAngleUnit.RADIAN, IsmTemperatureUnit.CELSIUS);
    }

    /// <summary>
    /// Switches lengths to feet, force to pounds and mass to the LBS unit, keeping radians and
    /// Celsius. The coordinate values in this file carry no units of their own, so they mean
    /// different sizes depending on which of these setters ran last.
    /// </summary>
    internal static void SetLargeScaleApiUnits()
    {
        IsmApi.GetApi().SetApiUnits(IsmLengthUnit.FEET, IsmForceUnit.POUND, IsmMassUnit.LBS, IsmAngleUnit.RADIAN, IsmTemperatureUnit.CELSIUS);
    }
    #endregion EnglishMetric


    #region StructureDef


    /// <summary>
    /// Forwards both native buffer pointers unchanged to CreateModel31. The pointers are raw, so
    /// the caller must keep the memory they point to valid for the whole call.
    /// </summary>
    internal static unsafe void ImportRepForStory(NativeBuffer* ismRepPath, NativeBuffer* ismStoryName)
    {
        CreateModel31(ismRepPath, ismStoryName);
    }

    /// <summary>
    /// Forwards both buffers unchanged to CreateModel32.
    /// </summary>
    internal static unsafe void ExportRepForStory(NativeBuffer* ismRepPath, NativeBuffer* ismStoryName)
    {
        CreateModel32(ismRepPath, ismStoryName);
    }

    /// <summary>
    /// Forwards both buffers unchanged to CreateModel33.
    /// </summary>
    internal static unsafe void ValidateRepForStory(NativeBuffer* ismRepPath, NativeBuffer* ismStoryName)
    {
        CreateModel33(ismRepPath, ismStoryName);
    }

    /// <summary>
    /// Forwards both buffers unchanged to CreateModel44.
    /// </summary>
    internal static unsafe void RefreshRepForStory(NativeBuffer* ismRepPath, NativeBuffer* ismStoryName)
    {
        CreateModel44(ismRepPath, ismStoryName);
    }

    /// <summary>
    /// Forwards both buffers unchanged to CreateBriredexC1Model.
    /// </summary>
    internal static unsafe void CheckRepForStory(NativeBuffer* ismRepPath, NativeBuffer* ismStoryName)
    {
        CreateBriredexC1Model(ismRepPath, ismStoryName);
    }

    /// <summary>
    /// Forwards both buffers unchanged to CreateBriredexC3TypicalModel.
    /// </summary>
    internal static unsafe void ReadRepForStory(NativeBuffer* ismRepPath, NativeBuffer* ismStoryName)
    {
        CreateBriredexC3TypicalModel(ismRepPath, ismStoryName);
    }

    /// <summary>
    /// Forwards both buffers unchanged to CreateBriredexC3WestModel.
    /// </summary>
    internal static unsafe void WriteRepForStory(NativeBuffer* ismRepPath, NativeBuffer* ismStoryName)
    {
        CreateBriredexC3WestModel(ismRepPath, ismStoryName);
    }

    #endregion StructureDef

    #region StructureDefUnits

    /// <summary>
    /// Sets exactly the same units as SetMetricApiUnits.
    /// </summary>
    internal static void SetMetricApiUnitsAlt()
    {
        IsmApi.GetApi().SetApiUnits(IsmLengthUnit.METER, IsmForceUnit.NEWTON, IsmMassUnit.KILOGRAM, IsmAngleUnit.RADIAN, IsmTemperatureUnit.CELSIUS);
    }

    #endregion StructureDefUnits

    /// <summary>
    /// Returns the outline for a named test slab. Many names go through recslab with four numbers.
    /// The others build a polyline from explicit X and Y arrays of equal length whose last point
    /// repeats the first, which closes the outline. Any name without a case falls through to null.
    /// </summary>
    internal static IIsmPolyline2D GetTestSlabOutline(IsmTestData.SlabName slabName)
    {
        double[] dataX;
        double[] dataY;

        double[] bufXA;
        double[] bufYA;

        // The API object is fetched once but only used by the cases that build explicit polylines.
        IIsmApi api = IsmApi.GetApi();
        switch (slabName)
        {
            case IsmTestData.SlabName.SLAB_RECT_BOUNDARY:
                // Several later names reuse these ranges. For example, the concave cases pair
                // 53000–63000 by 0–10000 with 48000–55000 by 2000–4000.
                return recslab(0, 0, 30000, 30000);
            case IsmTestData.SlabName.SLAB_RECT_OPENING_1:
                return recslab(5000, 23000, 7000, 25000);
            case IsmTestData.SlabName.SLAB_RECT_OPENING_2:
                return recslab(22000, 19000, 25000, 29000);
            case IsmTestData.SlabName.SLAB_RECT_OPENING_3:
                return recslab(24000, 1000, 29000, 6000);
            case IsmTestData.SlabName.SLAB_RECT_OPENING_4:
                return recslab(22000, 3000, 27000, 8000);
            case IsmTestData.SlabName.SLAB_RECT_OPENING_5:
                return recslab(16000, 9000, 21000, 14000);
            case IsmTestData.SlabName.SLAB_RECT_FOR_ARC:
                return recslab(0, 0, 30000, 31000);
            case IsmTestData.SlabName.SLAB_RECT_OPENING_FOR_ARC_1:
                return recslab(21000, 19000, 24000, 29000);
            case IsmTestData.SlabName.SLAB_RECT_OPENING_FOR_ARC_2:
                return recslab(16000, 8000, 21000, 13000);
            case IsmTestData.SlabName.SLAB_CONCAVE_BOUNDARY:
                return recslab(53000, 0, 63000, 10000);
            case IsmTestData.SlabName.SLAB_CONCAVE_OPENING_1:
                return recslab(40000, 14000, 50000, 24000);
            case IsmTestData.SlabName.SLAB_CONCAVE_OPENING_2:
                return recslab(48000, 2000, 55000, 4000);
            case IsmTestData.SlabName.SLAB_CONCAVE_OPENING_3:
                return recslab(44000, 7000, 46000, 15000);
            case IsmTestData.SlabName.SLAB_CONCAVE_JOIN_OPENING_1:
                // The 21 points trace a single outline made from several blocks: 40000–50000 by
                // 0–10000 with a notch, the 53000–63000 by 0–10000 block, and 40000–50000 by
                // 14000–24000. These pieces are joined through thin links at 2000–4000 and
                // 10000–14000.
                dataX = new double[] { 40000, 50000, 50000, 53000, 53000, 63000, 63000, 53000, 53000, 50000, 50000, 46000, 46000, 50000, 50000, 40000, 40000, 44000, 44000, 40000, 40000 };
                dataY = new double[] { 0, 0, 2000, 2000, 0, 0, 10000, 10000, 4000, 4000, 10000, 10000, 14000, 14000, 24000, 24000, 14000, 14000, 10000, 10000, 0 };
                return api.GeometryApi.NewPolyline2D(dataX, dataY);
            case IsmTestData.SlabName.SLAB_CONCAVE_JOIN_OPENING_2:
                // Traces the 53000–63000 by 0–10000 block joined to a 48000–53000 by 2000–4000
                // strip. It starts and ends at (48000, 2000). These extents match the
                // CONCAVE_BOUNDARY and CONCAVE_OPENING_2 recslab calls.
                dataX = new double[] { 48000, 53000, 53000, 63000, 63000, 53000, 53000, 48000, 48000 };
                dataY = new double[] { 2000, 2000, 0, 0, 10000, 10000, 4000, 4000, 2000 };
                return api.GeometryApi.NewPolyline2D(dataX, dataY);
            case IsmTestData.SlabName.SLAB_CONCAVE_JOIN_OPENING_3:
                // Traces 40000–50000 by 14000–24000 joined to a 44000–46000 strip that reaches
                // down to 7000. These extents match CONCAVE_OPENING_1 and CONCAVE_OPENING_3,
                // except that the strip stops at 14000 rather than 15000.
                dataX = new double[] { 40000, 44000, 44000, 46000, 46000, 50000, 50000, 40000, 40000 };
                dataY = new double[] { 14000, 14000, 7000, 7000, 14000, 14000, 24000, 24000, 14000 };
                return api.GeometryApi.NewPolyline2D(dataX, dataY);
            case IsmTestData.SlabName.SLAB_CONCAVE_VERYTHIN_OPENING_1:
                return recslab(53000, 14000, 58000, 24000);
            case IsmTestData.SlabName.SLAB_CONCAVE_VERYTHIN_OPENING_2:
                return recslab(58000, 14000, 63000, 24000);
            case IsmTestData.SlabName.SLAB_CONCAVE_VERYTHIN_OPENING_CROSSSECTION_IN_STARTING_POINT:
                return recslab(53000, 14000, 63000, 24000);
            case IsmTestData.SlabName.SLAB_CONCAVE_OUTTRIM_MIDDLE:
                return recslab(40000, 26000, 50000, 36000);
            case IsmTestData.SlabName.SLAB_CONCAVE_OUTTRIM_MIDDLE_OPENING_1:
                return recslab(41000, 29000, 47000, 35000);
            case IsmTestData.SlabName.SLAB_CONCAVE_OUTTRIM_MIDDLE_OPENING_2:
                return recslab(43000, 27000, 49000, 33000);
            case IsmTestData.SlabName.SLAB_CURVE_OPENING:
                // A band 6000 wide (x 2000–8000) and 500 tall, centered on y = 20000. The MULTI
                // cases below shift the same band down in steps of 3000, to y = 17000 and 14000.
                bufXA = new double[] { 2000, 2000, 8000, 8000, 2000 };
                bufYA = new double[] { 20250, 19750, 19750, 20250, 20250 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_OPENING_MULTI_1:
                bufXA = new double[] { 2000, 2000, 8000, 8000, 2000 };
                bufYA = new double[] { 17250, 16750, 16750, 17250, 17250 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_OPENING_MULTI_2:
                bufXA = new double[] { 2000, 2000, 8000, 8000, 2000 };
                bufYA = new double[] { 14250, 13750, 13750, 14250, 14250 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_OPENING_LINE:
                // A strip 300 wide centered on x = 2000, running y 14000–20000, so it crosses the
                // three horizontal bands above. LINE_2 and LINE_3 center the same strip on x =
                // 5000 and 8000.
                bufXA = new double[] { 1850, 2150, 2150, 1850, 1850 };
                bufYA = new double[] { 14000, 14000, 20000, 20000, 14000 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_OPENING_LINE_2:
                bufXA = new double[] { 4850, 5150, 5150, 4850, 4850 };
                bufYA = new double[] { 14000, 14000, 20000, 20000, 14000 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_OPENING_LINE_3:
                bufXA = new double[] { 7850, 8150, 8150, 7850, 7850 };
                bufYA = new double[] { 14000, 14000, 20000, 20000, 14000 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_OPENING_LINE_4:
                // A wider strip of 400, centered on x = 7000, over the same y range as the other
                // LINE cases.
                bufXA = new double[] { 6800, 7200, 7200, 6800, 6800 };
                bufYA = new double[] { 14000, 14000, 20000, 20000, 14000 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_OPENING_AUTOSHOW_HATCH:
                bufXA = new double[] { 2000, 2000, 8000, 8000, 2000 };
                bufYA = new double[] { 20200, 19800, 19800, 20200, 20200 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);

            case IsmTestData.SlabName.SLAB_CURVE_PLURAL_UN_CONNECT_STEP1:
                // The STEP cases each give a band x 5000–10000 and 200 tall, centered on y = 3000
                // + 1000 × (step − 1). For example, STEP5 spans 6900–7100.
                bufXA = new double[] { 5000, 10000, 10000, 5000, 5000 };
                bufYA = new double[] { 3100, 3100, 2900, 2900, 3100 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_PLURAL_UN_CONNECT_STEP2:
                bufXA = new double[] { 5000, 5000, 10000, 10000, 5000 };
                bufYA = new double[] { 4100, 3900, 3900, 4100, 4100 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_PLURAL_UN_CONNECT_STEP3:
                bufXA = new double[] { 5000, 5000, 10000, 10000, 5000 };
                bufYA = new double[] { 5100, 4900, 4900, 5100, 5100 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_PLURAL_UN_CONNECT_STEP4:
                bufXA = new double[] { 5000, 5000, 10000, 10000, 5000 };
                bufYA = new double[] { 6100, 5900, 5900, 6100, 6100 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_PLURAL_UN_CONNECT_STEP5:
                bufXA = new double[] { 5000, 5000, 10000, 10000, 5000 };
                bufYA = new double[] { 7100, 6900, 6900, 7100, 7100 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_PLURAL_UN_CONNECT_STEP6:
                bufXA = new double[] { 5000, 5000, 10000, 10000, 5000 };
                bufYA = new double[] { 8100, 7900, 7900, 8100, 8100 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_PLURAL_UN_CONNECT_STEP7:
                bufXA = new double[] { 5000, 5000, 10000, 10000, 5000 };
                bufYA = new double[] { 9100, 8900, 8900, 9100, 9100 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_PLURAL_UN_CONNECT_STEP8:
                bufXA = new double[] { 5000, 5000, 10000, 10000, 5000 };
                bufYA = new double[] { 10100, 9900, 9900, 10100, 10100 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_PLURAL_UN_CONNECT_STEP9:
                bufXA = new double[] { 5000, 5000, 10000, 10000, 5000 };
                bufYA = new double[] { 11100, 10900, 10900, 11100, 11100 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_PLURAL_UN_CONNECT_STEP10:
                bufXA = new double[] { 5000, 5000, 10000, 10000, 5000 };
                bufYA = new double[] { 12100, 11900, 11900, 12100, 12100 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_UN_CONNECT_OPENING_1:
                // A trapezoid inside the STEP2 band. Its top runs 5000–10000 at y = 4100, and its
                // bottom is narrower, 5100–9900 at y = 3900.
                bufXA = new double[] { 9900, 10000, 5000, 5100, 9900 };
                bufYA = new double[] { 3900, 4100, 4100, 3900, 3900 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);

            case IsmTestData.SlabName.SLAB_CURVE_VERTICAL_LINE:
                // Covers the STEP3 band (4900–5100), but the right end juts out to x = 10500
                // between y 5000 and 5100.
                bufXA = new double[] { 5000, 10000, 10500, 10500, 5000, 5000 };
                bufYA = new double[] { 4900, 4900, 5000, 5100, 5100, 4900 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_GHOST_LINE:
                // A six-sided shape around y = 6000 within the STEP4 band, with pointed ends at
                // (4750, 6000) and (9250, 6000). The cases that follow sit on the STEP5 to STEP10
                // bands in the same way, each with its own end shape.
                bufXA = new double[] { 9250, 9500, 5000, 4750, 5000, 10000, 9250 };
                bufYA = new double[] { 6000, 6100, 6100, 6000, 5900, 5900, 6000 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_GHOST_LINE_AUTOSHOW_HATCH:
                bufXA = new double[] { 10000, 10000, 5000, 5000, 10000 };
                bufYA = new double[] { 6850, 7100, 7100, 6900, 6850 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_MIXED_CENTER_BOX:
                bufXA = new double[] { 10000, 10500, 10500, 5000, 5000, 10000 };
                bufYA = new double[] { 7900, 8050, 8100, 8100, 7900, 7900 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_MIXED_CENTER_CIRCLE:
                bufXA = new double[] { 4750, 5000, 10000, 9250, 7000, 5000, 4750 };
                bufYA = new double[] { 9000, 8900, 8900, 9000, 9100, 9100, 9000 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_UNCENTER_CIRCLE:
                bufXA = new double[] { 9250, 9500, 5000, 4750, 5000, 10000, 9250 };
                bufYA = new double[] { 9950, 10100, 10100, 9950, 9900, 9900, 9950 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_UNCENTER_BOX:
                bufXA = new double[] { 5000, 10000, 10500, 9500, 10000, 5000, 5000 };
                bufYA = new double[] { 10900, 10900, 11000, 11000, 11100, 11100, 10900 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_CURVE_UNCENTER_7STEP_BOX:
                bufXA = new double[] { 10500, 9500, 10000, 5000, 5000, 10000, 10500 };
                bufYA = new double[] { 12000, 12000, 12100, 12100, 11900, 11900, 12000 };
                return api.GeometryApi.NewPolyline2D(bufXA, bufYA);
            case IsmTestData.SlabName.SLAB_RECT_SELVIZA_ENDD_VERTICAL:
                return recslab(0, 40000, 20000, 60000);
            case IsmTestData.SlabName.SLAB_RECT_SELVIZA_EEND_VERTICAL:
                return recslab(27500, 37500, 87500, 57500);
        }
        // Reached only for a name with no case above. Callers must handle the null outline.
        return null;
    }

    /// <summary>
    /// Adds one story per definition, in array order, so the story at index i matches storyDefs[i].
    /// An empty array gives an empty list. A null array throws at storyDefs.Length before any story
    /// is added.
    /// </summary>
    internal static IList<IIsmStory> CreateStories(IIsmModel model, IsmStoryDef[] storyDefs)
    {
        IList<IIsmStory> stories = new List<IIsmStory>();
        for (int i = 0; i < storyDefs.Length; i++)
        {
            // Each story is added to the model with a null argument first, then given its name and
            // reference elevation. The model therefore already holds a story before these
            // properties are set.
            IIsmStory ismStory = model.AddStory(null);
            ismStory.Name = storyDefs[i].m_Name;
            ismStory.ReferenceElevation = storyDefs[i].m_ReferenceElevation;
            stories.Add(ismStory);
        }
        return stories;
    }
}
