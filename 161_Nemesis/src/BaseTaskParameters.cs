/*
 * Empty abstract base from which all five task parameter classes here derive.
 */
namespace Nemesis
{
   public abstract class BaseTaskParameters
   {
   }
}
