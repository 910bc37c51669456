using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Utils
{
    public class BlockDetector<TItem> : IBlockDetector<TItem>
        where TItem : IIdentifiable, IHaveALineNumber
    {
        public LineRangeBlock[] DetectBlocks(TItem[] items)
        {
            if (items.None())
            {
                return Array.Empty<LineRangeBlock>();
            }

            var ordered = items.OrderBy(i => i.LineNumber).ToArray();

            var parent = ordered.First();
            var currentLineOffset = parent.LineNumber;

            // yes, safe index
            var dict = new Dictionary<int, LineRangeBlock>
            {
                { parent.LineNumber, new LineRangeBlock(parent.LineNumber) },
            };

            // The first item shares the parent's Id, so it only adds itself to the block. After
            // each item, currentLineOffset holds the line that the following item must have to
            // stay in the same block.
            foreach (var item in ordered)
            {
                if (item.Id != parent.Id
                    && item.LineNumber != currentLineOffset)
                {
                    parent = item;
                    currentLineOffset = parent.LineNumber;
                    dict[parent.LineNumber] = new LineRangeBlock(currentLineOffset);
                }

                currentLineOffset++;
                dict[parent.LineNumber].IncludedLineNumbers.Add(item.LineNumber);
            }

            return dict.Values.ToArray();
        }
    }
}
