// A namespace Extensions.cs imports but takes nothing from (ESRI MapObjects); it holds no types here.
namespace ESRI.MapObjects2.Core
{
}
