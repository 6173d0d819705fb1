/*
 * Describes a drawing tool placed on a chart by time and value points. Subclasses supply the tool
 * type, the movable anchors, the fixed neutral anchors with their descriptions, hit tests against
 * a value tolerance, and anchor updates; name, colour and state are plain settable properties
 * shared by all tools.
 */
using System;
using Xamarin.Forms;

namespace DradaRex.BO.Controls
{
    // 图表绘图工具点数据结构
    public class ChartToolPoint
    {
        public DateTime Time;   // 时间坐标
        public decimal Value;   // 数值
    }

    // 图表绘图工具点数据结构（附加了说明字符串）
    public class ChartToolPointEx : ChartToolPoint
    {
        // 说明
        public string Description;
    }

    // 图表工具抽象类
    // 例如：斐波拉契扇形图
    public abstract class ChartTool
    {
        public ChartTool()
        {
        }

        //  图表工具的类型
        public abstract ChartToolType ToolType { get; }

        //  图表工具的名称
        public string Header { get; set; }

        //  图表工具的颜色
        public Color Color { get; set; }

        //  图表工具的状态
        public ChartToolState State { get; set; }

        // 定位点，例如：带方向箭头的线段，有两个定位点
        public abstract ChartToolPoint[] Anchors { get; }

        // 中性点，不能移动的点，也不能拖动整个工具
        public abstract ChartToolPointEx[] NeutralAnchors { get; }

        // 判断给定的点是否有选中工具
        public abstract bool CheckToolHit(ChartToolPoint point, decimal valueThreshold);

        // 判断给定的点是否有选中工具的定位点
        public abstract int CheckAnchorHit(ChartToolPoint point, decimal valueThreshold);

        // 修改工具的给定定位点位置
        public abstract void UpdateAnchor(int index, ChartToolPoint point);
    }
}
