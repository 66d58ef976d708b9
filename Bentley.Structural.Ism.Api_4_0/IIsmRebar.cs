namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Reinforcing bars placed in spanning members.
    /// </summary>
    public interface IIsmRebar : IIsmSubObject
    {
        IIsmRebarMaterial Material { get; set; }

        IsmRebarUse? Use { get; set; }

        IsmRebarHook? StartHook { get; set; }

        IsmRebarHook? EndHook { get; set; }

        /// <summary>
        /// Adds a member the rebar is placed in.
        /// </summary>
        void AddMember(IIsmSpanningMember member);

        void PutInStandardForm();
    }
}
