// Stand-in for Xceed.Wpf.Toolkit's DateTimePicker: holds a DateTime? Value and raises ValueChanged; nothing
// is drawn.
using System;

namespace Xceed.Wpf.Toolkit
{
    public class DateTimePicker : UpDownBase<DateTime?>
    {
    }
}
