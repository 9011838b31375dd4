/*
 * Converts plugin validation results to and from their WCF form. Each direction only passes the
 * Errors collection to the other type's constructor, so no other state is carried.
 */
using GARTARO.C1.Plugins;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.PluginHostProcess
{
  public static class ValidationResultExtensions
  {
    [NotNull]
    public static ValidationResultWcf ToWcf([NotNull] this PluginValidationResult argPluginValidationResult)
    {
      return new ValidationResultWcf(argPluginValidationResult.Errors);
    }

    [NotNull]
    public static PluginValidationResult ToModel([NotNull] this ValidationResultWcf argValidationResultWcf)
    {
      return new PluginValidationResult(argValidationResultWcf.Errors);
    }
  }
}
