using System.Linq;
using Common;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Preflop range picker: one selectable cell per starting-hand class, 169 in all.
    /// </summary>
    public class PreflopRangeDialogViewModel : ViewModelBase<bool[]>
    {
        public PreflopRangeDialogViewModel(bool[] model, object parent) : base(model, true, parent)
        {
        }

        public bool[] Cells { get; private set; }

        public override void SetModel(bool[] model)
        {
            Cells = model.ToArray();
        }

        public override bool[] GetModel(bool[] model)
        {
            return Cells.ToArray();
        }
    }
}
