// Stand-in for Xceed.Wpf.Toolkit's DateTimePicker: holds a DateTime? Value and raises ValueChanged; shown as
// the text box of its base.
using System;

namespace Xceed.Wpf.Toolkit
{
    public class DateTimePicker : UpDownBase<DateTime?>
    {
    }
}
