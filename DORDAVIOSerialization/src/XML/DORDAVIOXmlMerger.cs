/*
 * Compares two XML trees and builds a tree of merge-status objects describing how the content of
 * `from` would merge into `into`. Merge wraps the two roots in a MergeXMLNodes, whose constructor
 * recursively pairs each child of `from` with a child of `into` by name and id through
 * createStatuses. Paired nodes that both carry a language marker become MergeTextNodes leaves, and
 * unmatched children become MergeNewXMLNode entries. Callers read status and the enumerate
 * methods, call Resolve where needed, then call Apply to write the chosen texts and append new
 * nodes into `into`.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DORDAVIO.Serialization.XML
{
	using System.Xml;

	public static class DORDAVIOXmlMerger
	{
		/// <summary>
		/// Values are ordered by severity, because MergeXMLNodes reports the numerically highest
		/// child value; for example, children with CHANGED and CONFLICT report CONFLICT.
		/// </summary>
		public enum Status
		{
			NONE = 0,
			NO_CHANGES,
			CHANGED,
			RESOLVED,
			CONFLICT,
			INCOMPATIBLE,
		}

		public interface IMergeStatus
		{
			event Action<IMergeStatus> OnResolve;

			XmlNode current_node { get; }
			IMergeStatus parent { get; }
			Status status { get; }
			bool take_their { get; }

			void Resolve(bool take_their);
			void Apply(bool mark_changed, bool allow_new);

			IEnumerable<MergeTextNodes> enumerateConflicts();
			IEnumerable<MergeTextNodes> enumerateChanges();
			IEnumerable<MergeTextNodes> enumerateResolved();
		}

		public class MergeTextNodes : IMergeStatus
		{
			public readonly XmlNode into;
			public readonly XmlNode from;
			public string mine_text {
				// CRLF is normalised to LF so that a difference in line endings alone is not
				// counted as a change; the result is null when `into` has no child.
				get { return into.FirstChild?.InnerText.Replace("\r\n", "\n"); }
				// When `into` has no child node, the text is written to the node itself instead.
				set { if (into.FirstChild != null) into.FirstChild.InnerText = value; else into.InnerText = value; }
			}

			public string their_text {
				get { return from.FirstChild?.InnerText.Replace("\r\n", "\n"); }
				// Does nothing when `from` has no child node.
				set { if (from.FirstChild != null) from.FirstChild.InnerText = value; }
			}

			public event Action<IMergeStatus> OnResolve = (a) => { };
			public bool take_their { get; private set; }
			public XmlNode current_node { get { return into; } }
			public IMergeStatus parent { get; private set; }

			public MergeTextNodes(XmlNode into, XmlNode from, IMergeStatus parent)
			{
				this.into = into;
				this.from = from;
				this.parent = parent;
				// Null and empty texts count alike, so two empty sides give NO_CHANGES. Differing
				// texts default to taking theirs, unless the parent of `into` is already marked
				// changed, which makes this a conflict that keeps mine.
				if (!string.IsNullOrEmpty(mine_text) || !string.IsNullOrEmpty(their_text))
				{
					if (mine_text != their_text)
					{
						status = Status.CHANGED;
						take_their = true;
						if (into.ParentNode.IsChanged())
						{
							status = Status.CONFLICT;
							take_their = false;
						}
						return;
					}
				}
				status = Status.NO_CHANGES;

			}

			public Status status { get; private set; }

			public void Resolve(bool take_their)
			{
				// NO_CHANGES leaves are never marked resolved, and they raise no OnResolve event.
				if (status == Status.NO_CHANGES)
					return;
				this.take_their = take_their;
				status = Status.RESOLVED;
				OnResolve(this);
			}

			public void Apply(bool mark_changed, bool allow_new)
			{
				// An unresolved CONFLICT has take_their false, so Apply leaves mine untouched.
				if (take_their)
				{
					this.mine_text = their_text;
					if (mark_changed)
						into.ParentNode.SetChanged(true);
				}
			}

			public IEnumerable<MergeTextNodes> enumerateConflicts()
			{
				if (status == Status.CONFLICT)
					yield return this;
			}

			public IEnumerable<MergeTextNodes> enumerateChanges()
			{
				if (status == Status.CHANGED)
					yield return this;
			}

			public IEnumerable<MergeTextNodes> enumerateResolved()
			{
				if (status == Status.RESOLVED)
					yield return this;
			}
		}

		public class MergeNewXMLNode : IMergeStatus
		{
			public XmlNode from_parent { get; private set; }
			public XmlNode new_node { get; private set; }
			public event Action<IMergeStatus> OnResolve = (a) => { };

			public MergeNewXMLNode(XmlNode from_parent, XmlNode new_node, IMergeStatus parent)
			{
				this.from_parent = from_parent;
				this.new_node = new_node;
				this.parent = parent;
			}
			public XmlNode current_node { get { return null; } }
			public Status status { get { return Status.NONE; } }
			/// <summary>
			/// Always reports true; the setter discards its value.
			/// </summary>
			public bool take_their { get { return true; } set { } }

			public void Resolve(bool take_their)
			{
				OnResolve(this);
			}

			public void Apply(bool mark_changed, bool allow_new)
			{
				if (allow_new)
				{
					// from_parent receives the `into`-side parent from createStatuses, so the deep
					// copy is imported into that document before it is appended there.
					XmlNode new_node = from_parent.OwnerDocument.ImportNode(this.new_node, true);
					if (mark_changed)
						new_node.SetNew();
					from_parent.AppendChild(new_node);
				}
			}

			public IEnumerable<MergeTextNodes> enumerateConflicts()
			{
				yield break;
			}

			public IEnumerable<MergeTextNodes> enumerateChanges()
			{
				yield break;
			}

			public IEnumerable<MergeTextNodes> enumerateResolved()
			{
				yield break;
			}

			public IMergeStatus parent { get; private set; }
		}

		public class MergeXMLNodes : IMergeStatus
		{
			public readonly XmlNode into;
			public readonly XmlNode from;
			private readonly List<IMergeStatus> child_statuses = new List<IMergeStatus>();

			public event Action<IMergeStatus> OnResolve = (a) => { };

			public MergeXMLNodes(XmlNode into, XmlNode from, IMergeStatus parent)
			{
				this.into = into;
				this.from = from;
				this.parent = parent;
				child_statuses.AddRange( createStatuses(into, from, this));
			}

			public IMergeStatus parent { get; private set; }
			public XmlNode current_node { get { return into; } }
			public Status status
			{
				get {
					// A language marker on exactly one side makes the pair INCOMPATIBLE, whatever
					// the children report. Otherwise the status is the highest child status, or
					// NONE when there are no children.
					if (into.HasLang()^ from.HasLang())
						return Status.INCOMPATIBLE;
					
					return child_statuses.Aggregate(Status.NONE, (current,st) => (Status)Math.Max((int)current,(int)st.status));
				}
			}

			public bool take_their
			{
				// All returns true for an empty child list.
				get	{return child_statuses.All(x => x.take_their);}
			}

			public void Resolve(bool take_their)
			{
				// Each child raises its own OnResolve before this node raises its event.
				foreach (IMergeStatus st in child_statuses)
					st.Resolve(take_their);
				OnResolve(this);
			}

			public void Apply(bool mark_changed, bool allow_new)
			{
				foreach (IMergeStatus st in child_statuses)
					st.Apply(mark_changed, allow_new);
			}

			public IEnumerable<MergeTextNodes> enumerateConflicts()
			{
				return child_statuses.SelectMany(st => st.enumerateConflicts());
			}

			public IEnumerable<MergeTextNodes> enumerateChanges()
			{
				return child_statuses.SelectMany(st => st.enumerateChanges());
			}

			public IEnumerable<MergeTextNodes> enumerateResolved()
			{
				return child_statuses.SelectMany(st => st.enumerateResolved());
			}
		}

		public static IMergeStatus Merge(XmlNode into, XmlNode from)
		{
			return new MergeXMLNodes(into, from, null);
		}

		/// <summary>
		/// Although this is a lazy iterator, AddRange in the MergeXMLNodes constructor drains it at
		/// once, so the whole subtree is built during construction.
		/// </summary>
		private static IEnumerable<IMergeStatus> createStatuses(XmlNode into, XmlNode from, IMergeStatus current)
		{
			if (into.HasLang() && from.HasLang()) {
				foreach (XmlNode n in from.ChildNodes) {
					// A child of `from` matches a child of `into` when both the name and the id
					// check in same_ids agree.
					var to_change = into.ChildNodes.Find(x => x.Name == n.Name && same_ids(x, n));
					if (to_change != null)
						yield return new MergeTextNodes(to_change, n, current);
					else
						yield return new MergeNewXMLNode(into, n, current);
				}
				yield break;
			}
			foreach (XmlNode n in from.ChildNodes)
			{
				var to_change = into.ChildNodes.Find(x => x.Name == n.Name && same_ids(x, n));
				if (to_change != null)
					yield return new MergeXMLNodes(to_change, n, current);
				else
                    yield return new MergeNewXMLNode(into, n, current);
			}
		}

		/// <summary>
		/// Nodes without an attribute collection always match, as do two nodes that both lack the
		/// id attribute. If only one node has the id, or the two values differ, they do not match.
		/// </summary>
		private static bool same_ids(XmlNode a, XmlNode b)
		{
			if (a.Attributes == null || b.Attributes == null) return true;
			XmlNode am = a.Attributes.GetNamedItem(Consts.ID_ATTR);
			XmlNode bm = b.Attributes.GetNamedItem(Consts.ID_ATTR);
			if (am == null && bm == null) return true;
			if (am == null || bm == null || am.Value != bm.Value) return false;
			return true;
		}
	}
}
