/*
 * Chooses how an indicator parameter is displayed: a parameter whose type name is exactly "Color"
 * gets the color template, and any other IndicatorParameter gets the normal one.
 */
using DradaRex.GO.Models.TradeIndicators;
using Xamarin.Forms;

namespace DradaRex.BO.Controls {
    /// <summary>
    /// Селектор шаблонов для параметров индикаторов.
    /// </summary>
    public class ChartIndicatorParamTemplateSelector : DataTemplateSelector {
        /// <summary>
        /// Обычный (строчный) параметр.
        /// </summary>
        public DataTemplate NormalParamTemplate { get; set; }

        /// <summary>
        /// Параметр-цвет.
        /// </summary>
        public DataTemplate ColorParamTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container) {
            if (item is IndicatorParameter parameter) {
                return parameter.TypeName == "Color" ? ColorParamTemplate : NormalParamTemplate;
            }
            // Items that are not an IndicatorParameter, including null, get no template.
            return null;
        }
    }
}
