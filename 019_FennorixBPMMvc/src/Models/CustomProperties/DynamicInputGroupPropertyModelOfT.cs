namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A dynamic input group with the view model its partial view renders.
    /// </summary>
    public class DynamicInputGroupPropertyModel<T> : DynamicInputGroupPropertyModel
    {
        public DynamicInputGroupPropertyModel()
        {
        }

        public DynamicInputGroupPropertyModel(T viewModel)
        {
            ViewModel = viewModel;
        }

        public T ViewModel { get; set; }
    }
}
