/*
 * A named integer value with an attached list of Organism objects, serializable as a plain data
 * holder.
 */
using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages
{
    [Serializable]
    public class Clause
    {
        #region Fields

        private int _Value;
        private string _Name;
        /// <summary>
        /// No initializer, so Organisms is null until a list is assigned.
        /// </summary>
        private List<Organism> _Organisms;

        #endregion Fields

        #region Properties

        public int Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public List<Organism> Organisms
        {
            get { return _Organisms; }
            set { _Organisms = value; }
        }

        #endregion Properties
    }
}
