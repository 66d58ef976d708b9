/*
 * Holds the settings for one curve member as public fields. Callers set the fields directly after
 * construction, and the constructor gives each field a starting value first.
 */
using Bentley.Structural.Ism.Api_4_0;

class IsmCurveMemberDef
{
	public string m_testName;
	public IsmCurveMemberUse m_Use;
	public IIsmLineSegment3D m_Location;
	public IIsmPoint3D m_orientation;
	public bool m_MirrorShapeAboutYAxis;
	public IsmSectionPlacementPoint m_PlacementPoint;
	public double m_rotationDeg;
	public IsmCurveMemberSystemKind m_SystemKind;
	public double m_width;
	public double m_beamThickness;
	public double m_columnDepth;
	public IIsmLineSegment2D m_beamLine;
	public double m_locationElevation;
	public IIsmPoint2D m_columnPoint;
	public IIsmPoint3D m_columnR;
	public double m_lengthBelow;
	public double m_lengthAbove;
	/// <summary>
	/// Every field is assigned here. The numeric fields start at -1, -10000000 or 10000000 instead
	/// of zero, so any field a caller never sets keeps that value.
	/// </summary>
	public IsmCurveMemberDef()
	{
		m_testName = "<unnamed>";
		m_Use = default(IsmCurveMemberUse);
		m_Location = null;
		m_orientation = null;
		m_MirrorShapeAboutYAxis = false;
		m_PlacementPoint = default(IsmSectionPlacementPoint);
		m_SystemKind = (IsmCurveMemberSystemKind)200;
		m_width = -1;
		m_beamThickness = -1;
		m_columnDepth = -1;
		m_beamLine = null;
		m_locationElevation = -10000000;
		m_columnPoint = null;
		m_columnR = null;
		m_lengthBelow = 10000000;
		m_lengthAbove = 10000000;
	}
}
