namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A member that spans between supports: a curve member or a surface member.
    /// </summary>
    public interface IIsmSpanningMember : IIsmMember
    {
        IsmLoadResistance? LoadResistance { get; }

        /// <summary>
        /// The id may be null, in which case one is generated.
        /// </summary>
        IIsmOpenUTieRebar AddOpenUTieRebar(string id);

        IIsmRectangleTieRebar AddRectangleTieRebar(string id);

        IIsmStraightPerpendicularRebar AddStraightPerpendicularRebar(string id);
    }
}
