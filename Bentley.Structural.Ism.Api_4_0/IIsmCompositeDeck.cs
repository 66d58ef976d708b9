/*
 * Declares a surface material that pairs one concrete with one steel deck.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
  public interface IIsmCompositeDeck: IIsmSurfaceMemberMaterial
  {
		IIsmConcrete Concrete  { get; set; }
		IIsmSteelDeck SteelDeck  { get; set; }
    
    bool CopyShadowId();
  }
}
