using System.Collections.Generic;
using Newtonsoft.Json;
using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{

    /// <summary>
    /// Model class which contain data for custom properties with type <color>KeyValueParameter</color>
    /// </summary>
    public class KeyValueParameterPropertyModel : BPMPropertyModel
    {
        #region Fields

        /// <summary>
        /// Starts empty, so GetValuesCount returns zero until values are added or assigned.
        /// </summary>
        private Dictionary<string, dynamic> _values = new();

        private PropertyModel? _keyPropertyModel;

        private PropertyModel? _valuePropertyModel;

        #endregion

        #region Properties

        /// <summary>
        /// Collection of values by key
        /// </summary>
        [JsonProperty("values")]
        [JsonConverter(typeof(KeyValuePairsConverter))]
        public Dictionary<string, dynamic> Values
        {
            get => _values;
            set => _values = value;
        }

        /// <summary>
        /// Property model for the Key column
        /// </summary>
        public PropertyModel? KeyPropertyModel
        {
            get => _keyPropertyModel;
            set => _keyPropertyModel = value;
        }

        /// <summary>
        /// Property model for the Value column
        /// </summary>
        public PropertyModel? ValuePropertyModel
        {
            get => _valuePropertyModel;
            set => _valuePropertyModel = value;
        }

        #endregion

        public KeyValueParameterPropertyModel(string name, ItemScope scope = ItemScope.Public)
        {
            Name = name;
            CustomControlType = CustomControlType.KeyValueParameterMapping;
            // Marked multivalued with add and remove allowed so the editor renders one key/value
            // row per entry.
            IsMultivalued = true;
            AddAllowed = true;
            RemoveAllowed = true;
            // The control draws its own key and value columns, so no separate label is rendered.
            RenderLabel = false;
            Scope = scope;
        }

        #region Public methods

        /// <summary>
        /// Count of values in the collection <color>Values</color>
        /// </summary>
        /// <returns><color>int</color> number of values in the collection</returns>
        public override int GetValuesCount()
        {
            // Counts keys, not the items inside each value, so a key holding a list still counts
            // as one.
            return Values.Count;
        }

        #endregion Public methods
    }
}
