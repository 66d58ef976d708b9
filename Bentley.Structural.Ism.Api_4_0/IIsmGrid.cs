/*
 * A grid holds grid lines, an origin and three axes, and lists the stories that use it. Origin has
 * a setter, and RAxis, SAxis and TAxis have none.
 */
namespace Bentley.Structural.Ism.Api_4_0 {
    public interface IIsmGrid : IIsmObject, IIsmPropertyHolder {
        bool CopyShadowPlanGridOriginZ();
        System.Collections.Generic.IList<Bentley.Structural.Ism.Api_4_0.IIsmGridLine> GridLines{get;}
        bool IsPlanGrid{get;}
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D Origin{get;set;}
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D RAxis{get;}
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D SAxis{get;}
        Bentley.Structural.Ism.Api_4_0.IIsmPoint3D TAxis{get;}
        /// <summary>
        /// This is the only member here that takes new axis values, and it takes r and s together
        /// in one call.
        /// </summary>
        void SetRAxisSAxis(
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D rAxis, 
            Bentley.Structural.Ism.Api_4_0.IIsmPoint3D sAxis);
        System.Collections.Generic.IList<Bentley.Structural.Ism.Api_4_0.IIsmStory> UsedByStories{get;}
        void AssignToSubStructure(
            Bentley.Structural.Ism.Api_4_0.IIsmSubStructure ismSubStructure, 
            bool includeGridLines);
}
}
