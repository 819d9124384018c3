namespace Common
{
    /// <summary>
    /// A view model over a model object, placed in a tree of view models through Parent.
    /// </summary>
    public abstract class ViewModelBase : ObservableObject, IHasParent
    {
        public object Parent { get; set; }

        public abstract object GetModelBase();
    }

    public class ViewModelBase<T> : ViewModelBase
    {
        public ViewModelBase()
        {
        }

        /// <summary>
        /// With setModel the view model takes its state from the model at once through SetModel.
        /// </summary>
        public ViewModelBase(T model, bool setModel = true, object parent = null)
        {
            Model = model;
            Parent = parent;
            if (setModel && model != null)
                SetModel(model);
        }

        public T Model { get; set; }

        public virtual void SetModel(T model)
        {
        }

        /// <summary>
        /// Writes the view model's state into the given model and returns it.
        /// </summary>
        public virtual T GetModel(T model)
        {
            return model;
        }

        public T GetModel()
        {
            return GetModel(Model);
        }

        public override object GetModelBase()
        {
            return GetModel();
        }
    }
}
