/*
 * Finds rebars whose layout path, flattened to 2D, matches a given 2D line segment, for straight,
 * rectangle-tie and open-U rebars, and maps Select license types to copy-protection license types.
 * Each plural search scans its list and collects every match. The matching singular search calls
 * it and reduces the result to one rebar or null.
 */
using System;
using Bentley.Structural.Ism.Api_4_0;
using Bentley.Structural.SelectClient;
using System.Collections.Generic;


	internal partial class Module1
    {
		/// <summary>
		/// A rebar is returned only when exactly one matches. No match and several matches both
		/// give null, so a caller cannot tell an absent rebar from an ambiguous one.
		/// </summary>
		static internal IIsmStraightPerpendicularRebar SearchStraightRebarInList(IList<IIsmStraightPerpendicularRebar> rebarsToSearch, IIsmLineSegment2D location)
        {
            IList<IIsmStraightPerpendicularRebar> result = SearchStraightRebarsInList(rebarsToSearch, location);

            if(result.Count==1)
                return result[0];

            return null;

        }

		static internal IIsmRectangleTieRebar SearchRectangleRebarInList(IList<IIsmRectangleTieRebar> rebarsToSearch, IIsmLineSegment2D location)
        {
            IList<IIsmRectangleTieRebar> result = SearchRectangleRebarsInList(rebarsToSearch, location);

            if(result.Count==1)
                return result[0];

            return null;

        }

		static internal IIsmOpenUTieRebar SearchOpenURebarInList(IList<IIsmOpenUTieRebar> rebarsToSearch, IIsmLineSegment2D location)
        {
            IList<IIsmOpenUTieRebar> result = SearchOpenURebarsInList(rebarsToSearch, location);

            if(result.Count==1)
                return result[0];

            return null;

        }

		/// <summary>
		/// Scans the whole list in input order and keeps every match, so duplicates at the same
		/// location all appear. An empty input list gives an empty list, never null.
		/// </summary>
		static internal IList<IIsmStraightPerpendicularRebar> SearchStraightRebarsInList(IList<IIsmStraightPerpendicularRebar> rebarsToSearch, IIsmLineSegment2D location)
        {
            IList<IIsmStraightPerpendicularRebar> results = new List<IIsmStraightPerpendicularRebar>();
            foreach (IIsmStraightPerpendicularRebar rebar in rebarsToSearch)
            {
                // A layout path that CastToLineSegment3D does not turn into a 3D line segment
                // yields null, so that rebar can never match.
                IIsmLineSegment3D path = CastToLineSegment3D(rebar.LayoutPath);
                // A rebar without a layout path is skipped; the plan projection is taken only
                // for a path.
                if (path != null)
                {
                    IIsmLineSegment2D path_2d = Bentley.Structural.Concept.IsmUtil.To2D(path);
                    // The comparison uses fixed tolerances of 0.0001 and 0.01. Segments that
                    // differ within these still count as the same location.
                    if ( path_2d.Equals(location, 0.0001, 0.01) )
                    results.Add(rebar);
                }
            }

            return results;

        }

		/// <summary>
		/// Same filter as the straight-rebar search, applied to rectangle ties.
		/// </summary>
		static internal IList<IIsmRectangleTieRebar> SearchRectangleRebarsInList(IList<IIsmRectangleTieRebar> rebarsToSearch, IIsmLineSegment2D location)
        {
            IList<IIsmRectangleTieRebar> results = new List<IIsmRectangleTieRebar>();
            foreach (IIsmRectangleTieRebar rebar in rebarsToSearch)
            {
                IIsmLineSegment3D path = CastToLineSegment3D(rebar.LayoutPath);
                if (path != null)
                {
                    IIsmLineSegment2D path_2d = Bentley.Structural.Concept.IsmUtil.To2D(path);
                    if ( path_2d.Equals(location, 0.0001, 0.01) )
                    results.Add(rebar);
                }
            }

            return results;

        }

		/// <summary>
		/// Same filter as the straight-rebar search, applied to open U ties.
		/// </summary>
		static internal IList<IIsmOpenUTieRebar> SearchOpenURebarsInList(IList<IIsmOpenUTieRebar> rebarsToSearch, IIsmLineSegment2D location)
        {
            IList<IIsmOpenUTieRebar> results = new List<IIsmOpenUTieRebar>();
            foreach (IIsmOpenUTieRebar rebar in rebarsToSearch)
            {
                IIsmLineSegment3D path = CastToLineSegment3D(rebar.LayoutPath);
                if (path != null)
                {
                    IIsmLineSegment2D path_2d = Bentley.Structural.Concept.IsmUtil.To2D(path);
                    if ( path_2d.Equals(location, 0.0001, 0.01) )
                    results.Add(rebar);
                }
            }

            return results;

        }

		/// <summary>
		/// Only Commercial, Trial, Evaluation and Academic map to a named license type. Any other
		/// SelectLicenseType value falls through the switch and becomes None.
		/// </summary>
		static internal CopyProtection.LicenseType ToLicenseType(SelectLicenseType selectLicenseType)
        {
            switch (selectLicenseType)
            {
                case SelectLicenseType.Commercial:
                    return CopyProtection.LicenseType.Commercial;
                case SelectLicenseType.Trial:
                    return CopyProtection.LicenseType.Trial;
                case SelectLicenseType.Evaluation:
                    return CopyProtection.LicenseType.Evaluation;
                case SelectLicenseType.Academic:
                    return CopyProtection.LicenseType.Academic;
            }

            return CopyProtection.LicenseType.None;

        }

    }
