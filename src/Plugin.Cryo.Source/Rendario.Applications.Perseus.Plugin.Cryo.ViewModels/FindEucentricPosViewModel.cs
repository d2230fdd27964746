/*
 * A view-model type that declares no members, so its instances hold no state.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.ViewModels
{
    public class FindEucentricPosViewModel
    {
    }
}
