using Common;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    /// <summary>
    /// An alias as the player picker lists it; its model is replaced when the alias is edited.
    /// </summary>
    public class PlayerAliasViewModel : ObservableObject
    {
        public PlayerAliasViewModel(PlayerAlias model)
        {
            Model = model;
        }

        public PlayerAlias Model { get; private set; }

        public PlayerAlias GetModel()
        {
            return Model;
        }

        public void SetModel(PlayerAlias model)
        {
            Model = model;
            RaisePropertyChanged(nameof(Model));
        }

        public override string ToString()
        {
            return Model.ToString();
        }
    }
}
