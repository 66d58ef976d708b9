namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// A filter that a repository read applies to the model: it is created from its class name, initialized with
    /// the initializer string and then asked to filter the model.
    /// </summary>
    public interface IIsmModelFilter
    {
        void Initialize(string initializer);

        void FilterModel(IIsmApi ismApi, IIsmModel ismModel);
    }
}
