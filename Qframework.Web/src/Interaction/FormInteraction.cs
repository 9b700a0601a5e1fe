using System;
using System.Collections.Generic;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Web.Data;

namespace Qframework.Web.Interaction
{
    /// <summary>
    /// The interaction a web form edits: the interaction message and the data of its simple values
    /// and lines, each found by its id.
    /// </summary>
    public class FormInteraction
    {
        public FormInteraction(InteractionMessage message)
        {
            Message = message ?? throw new ArgumentNullException(nameof(message));
        }

        public InteractionMessage Message { get; }

        /// <summary>
        /// The simple data of that id, added to the message when it has none yet.
        /// </summary>
        public InteractionItemData GetData(Guid dataId)
        {
            var data = Message.GetSimpleData(dataId);
            if (data == null)
            {
                data = new DataMessageBase { DataId = dataId };
                Message.Data.Add(data);
            }

            return new InteractionItemData(data);
        }

        /// <summary>
        /// The data of that id in the line of that line block, added when missing.
        /// </summary>
        public InteractionItemData GetLineData(string lineBlock, Guid dataId)
        {
            var data = Message.GetLineData(lineBlock, dataId);
            if (data == null)
            {
                var line = Message.Lines.Find(l => l.LineBlock == lineBlock);
                if (line == null)
                {
                    line = new DataLineMessage { LineBlock = lineBlock };
                    Message.Lines.Add(line);
                }

                data = new DataMessageBase { DataId = dataId };
                line.Data.Add(data);
            }

            return new InteractionItemData(data);
        }
    }
}
