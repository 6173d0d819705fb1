/*
 * Holds the drawing settings for one chart line: colour, thickness, header text and font size,
 * where the value and header text go, and whether the line must show even when out of range. It
 * only stores values.
 */
using Xamarin.Forms;

namespace DradaRex.BO.Controls
{
    // 图表折线的样式类
    public class ChartLineStyle
    {
        // 值的样式
        public enum ValueDrawStyle
        {
            /// <summary>
            /// Same-named members of the two enums have different values because only this one has
            /// OutsideGrid: AboveLineAtLeft is 2 here but 1 in HeaderDrawStyle, so convert between
            /// them by name, not by casting.
            /// </summary>
            None,               // 无
            OutsideGrid,        // 画在格子的右边
            AboveLineAtLeft,    // 在线段的上方，靠左
            AboveLineAtRight,   // 在线段的上方，靠右
            BelowLineAtLeft,    // 在线段的下方，靠左
            BelowLineAtRight    // 在线段的下方，靠右
        }

        // 折线说明的样式
        public enum HeaderDrawStyle
        {
            None,               // 无
            AboveLineAtLeft,    // 在线段的上方，靠左
            AboveLineAtRight,   // 在线段的上方，靠右
            BelowLineAtLeft,    // 在线段的下方，靠左
            BelowLineAtRight    // 在线段的下方，靠右
        }

        // 标志，如果不在显示范围内也一定要显示出来
        public bool ShowAlways { get; set; }

        // 折线颜色
        public Color LineColor { get; set; }

        // 折线线宽
        public int LineThickness { get; set; }

        // 折线标题
        public string Header { get; set; }

        // 文字字体的大小
        public int HeaderFontSize { get; set; }

        // 折线数值文字样式
        public ValueDrawStyle ValueStyle { get; set; }

        // 折线标题文字样式
        public HeaderDrawStyle HeaderStyle { get; set; }
    }
}
