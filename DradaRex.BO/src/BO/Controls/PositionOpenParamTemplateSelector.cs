/*
 * Picks the data template for a PositionOpenParam by its Type: stop loss and take profit get the
 * up/down template with clearing, pending price gets the up/down template, and every other type
 * gets the normal one.
 */
using Xamarin.Forms;

namespace DradaRex.BO.Controls
{
    public class PositionOpenParamTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NormalParamTemplate { get; set; }
        public DataTemplate UpDownParamTemplate { get; set; }
        public DataTemplate UpDownClearParamTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            PositionOpenParam positionOpenParam = item as PositionOpenParam;
            if (positionOpenParam != null)
            {
                switch (positionOpenParam.Type)
                {
                    // Stop loss and take profit, the values that can be cleared, share the template
                    // with up/down and clear controls.
                    case PositionOpenParamType.StopLoss:
                    case PositionOpenParamType.TakeProfit:
                        return UpDownClearParamTemplate;

                    case PositionOpenParamType.PendingPrice:
                        return UpDownParamTemplate;

                    // A template property left unset makes the selector return null for the cases
                    // that use it.
                    default:
                        return NormalParamTemplate;
                }
            }
            // Items that are not a PositionOpenParam, including null, get no template.
            return null;
        }
    }
}
