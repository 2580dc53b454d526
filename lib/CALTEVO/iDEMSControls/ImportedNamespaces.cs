// Namespaces DefineOutputSourceCollection.cs imports but takes nothing from; they hold no types here.
namespace RepositoryAPI.Classes
{
}

namespace CALTEVO.ReceptiveFieldClasses
{
}
