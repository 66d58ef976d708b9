/*
 * Declares a read-only revision record: major and minor numbers, author, description and
 * repository path.
 */
namespace Bentley.Structural.Ism.Api_4_0
{
  public interface IIsmDesignHistoryRevision
    {
      int MajorVersion { get; }
      int MinorVersion { get; }
      string Author { get; }
      string Description { get; }
      string RepositoryPath { get; }
    }
}
