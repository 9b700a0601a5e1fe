/*
 * Holds data for a toolbox event: a tab's caption and index, an item's caption, id and index, and
 * a tag object. Each property reads and writes its own private field without checks, so an unset
 * caption, id or tag stays null and an unset index stays zero.
 */
using System;





namespace Fennorix.Windows.Controls

{
    /// <summary>
    /// Derives from EventArgs so it fits standard event handler signatures; it has only the
    /// implicit constructor, so values arrive through the setters.
    /// </summary>
    public class ToolboxEventArgs : EventArgs

    {

        private string tabCaption;

        private int tabIndex;

        private string itemCaption;

        private string itemId;

        private int itemIndex;

        private object tag;

        

        public string TabCaption

        {

            get

            {

                return this.tabCaption;

            }

            set

            {

                this.tabCaption = value;

            }

        }

        public int TabIndex

        {

            get

            {

                return this.tabIndex;

            }

            set

            {

                this.tabIndex = value;

            }

        }

        public string ItemCaption

        {

            get

            {

                return this.itemCaption;

            }

            set

            {

                this.itemCaption = value;

            }

        }

        public string ItemId

        {

            get

            {

                return this.itemId;

            }

            set

            {

                this.itemId = value;

            }

        }

        /// <summary>
        /// An index that was never set reads as zero, the same as the first position.
        /// </summary>
        public int ItemIndex

        {

            get

            {

                return this.itemIndex;

            }

            set

            {

                this.itemIndex = value;

            }

        }

        public object Tag

        {

            get

            {

                return this.tag;

            }

            set

            {

                this.tag = value;

            }

        }

    }

}
