using System;
using System.Collections.Generic;

namespace Bentley.Structural.Ism.Api_4_0
{
  /// <summary>
  /// Custom data associated with a repository.
  /// </summary>
  public interface IIsmCustomData
  {
    /// <summary>
    /// The ID associated with the particular Application for which custom data
    /// is being stored.  When an Application retreives a set of custom data, 
    /// the Application ID should match the Application ID that was used to store the data.
    /// If repositories are used with more than one Application, this value can be used
    /// to verify that the data is intended for the Application in question.
    /// </summary>
    Guid ApplicationId { get; }

    /// <summary>
    /// A unique identifier for the storage bucket of data within the repository.  A repository
    /// can store multiple buckets of custom data with every unique bucket identifer (i.e. it cannot overlap with any other bucket ID).
    /// </summary>
    string DataId { get; }

    /// <summary>
    /// The name associated with the custom data.
    /// </summary>
    string ApplicationName { get; set; }

    /// <summary>
    /// The name associated with the bucket of data being stored.
    /// </summary>
    string DataName { get; set; }

    /// <summary>
    /// The collection of key-value pairs to be stored.
    /// </summary>
    IDictionary<string, string> Data { get; set; }
  }
}
