/*
 * Converts between a note editor's FlowDocument and a stored NoteBoxData made of document XAML
 * plus a list of hands, each kept as hand-history text, a database id and a character offset.
 * Saving records every HandView container in each paragraph with its offset, then removes those
 * containers from the passed document before writing the remaining XAML. Loading parses the XAML
 * back and re-inserts each hand that parses at its recorded offset, in list order. Hands are
 * recorded in document order while all are still present, so on load each earlier hand is back in
 * place before a later offset is resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Documents;
using System.Windows.Markup;
using ZenreVex.DataModel;
using ZenreVex.ParseAndProcess;
using Common;

namespace ZenreVex.DataView
{
	public class NoteDocumentConverter : IConverter<NoteBoxData, FlowDocument>, IConverter<FlowDocument, NoteBoxData>
	{
		private readonly string _heroName;

		public NoteDocumentConverter(string heroName)
		{
			this._heroName = heroName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FlowDocument Convert(NoteBoxData data)
		{
			if (data == null)
			{
				return new FlowDocument();
			}
			// A null NoteBoxData gives an empty document. Hands whose history text does not parse
			// are skipped.
			FlowDocument flowDocument = (FlowDocument)XamlReader.Parse(data.DocumentsXaml);
			foreach (NotedHand notedHand in data.NotedHands)
			{
				ZenreVex.ParseAndProcess.Hand hand = ZenreVex.ParseAndProcess.Hand.FromHandHistory(new StringBuilder(notedHand.Hh), null, null, null, false, false);
				if (hand == null)
				{
					continue;
				}
				hand.IdInDatabase = notedHand.HandId;
				this.Add(flowDocument, notedHand.OffsetIndex, hand);
			}
			return flowDocument;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NoteBoxData Convert(FlowDocument doc)
		{
			// Containers are collected first and removed afterwards, because removing them while
			// iterating each paragraph's inlines would change the collection being enumerated.
			List<Tuple<Paragraph, Inline>> list = new List<Tuple<Paragraph, Inline>>();
			NoteBoxData noteBoxData = new NoteBoxData();
			foreach (Paragraph current in doc.Blocks.OfType<Paragraph>())
			{
				foreach (InlineUIContainer current2 in current.Inlines.OfType<InlineUIContainer>())
				{
					if (!(current2.Child is HandView))
					{
						continue;
					}
					noteBoxData.NotedHands.Add(new NotedHand
					{
						Hh = (current2.Child as HandView).Hand.HH.ToString(),
						OffsetIndex = doc.ContentStart.GetOffsetToPosition(current2.ContentStart),
						HandId = (current2.Child as HandView).Hand.IdInDatabase
					});
					list.Add(new Tuple<Paragraph, Inline>(current, current2));
				}
			}
			foreach (Tuple<Paragraph, Inline> current3 in list)
			{
				// This changes the caller's document: its hand views are gone after saving, so the
				// document cannot be shown again as it was without converting back.
				current3.Item1.Inlines.Remove(current3.Item2);
			}
			noteBoxData.DocumentsXaml = XamlWriter.Save(doc);
			return noteBoxData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Add(FlowDocument doc, int index, ZenreVex.ParseAndProcess.Hand hand)
		{
			// Uses the same three placement cases as NoteBox.InsertHand; an offset beyond the
			// document gives a null pointer, so the hand goes into the paragraph that GetLastPar
			// returns.
			TextPointer textPointer = doc.ContentStart.GetPositionAtOffset(index);
			if (textPointer != null && textPointer.Paragraph != null && textPointer.Parent is Inline)
			{
				textPointer.Paragraph.Inlines.InsertAfter(textPointer.Parent as Inline, new InlineUIContainer(new HandView(hand, this._heroName, null, null, true, true)));
				return;
			}
			if (textPointer == null || textPointer.Paragraph == null)
			{
				this.GetLastPar(doc).Inlines.Add(new InlineUIContainer(new HandView(hand, this._heroName, null, null, true, true)));
				return;
			}
			if (!(textPointer.Parent is Inline))
			{
				textPointer.Paragraph.Inlines.Add(new HandView(hand, this._heroName, null, null, true, true));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Paragraph GetLastPar(FlowDocument doc)
		{
			// Returns the first paragraph in the document, adding a new empty paragraph when there
			// is none.
			Paragraph paragraph = doc.Blocks.OfType<Paragraph>().FirstOrDefault<Paragraph>();
			if (paragraph != null)
			{
				return paragraph;
			}
			paragraph = new Paragraph();
			doc.Blocks.Add(paragraph);
			return paragraph;
		}
	}
}
