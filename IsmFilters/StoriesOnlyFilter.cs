/*
 * Configures a map-based model filter that registers layers, with their Name and
 * ReferenceElevation properties, and physical members.
 */
using Bentley.Structural.Ism.Api_4_0;

namespace Bentley.Structural.Concept
{    
    public class StoriesOnlyFilter : IsmModelFilterByMap
    {
        public StoriesOnlyFilter()
        {

            AddKeeperObjectType(IsmObjectType.IsmLayer);
            AddKeeperProperty(IsmObjectType.IsmLayer, "Name");
            AddKeeperProperty(IsmObjectType.IsmLayer, "ReferenceElevation");

            AddKeeperObjectType(IsmObjectType.IsmPhysicalMember);
        }

        /// <summary>
        /// The initializer string is ignored, so this filter's setup comes only from the
        /// constructor.
        /// </summary>
        public override void Initialize(string initializerString)
        {
        }
    }
}
