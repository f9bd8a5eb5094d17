// The add-in imports this namespace of the add-in framework, which holds no type the add-in uses.
namespace Torlalor.INSITE.CNL.AddInFramework.Enums
{
}
