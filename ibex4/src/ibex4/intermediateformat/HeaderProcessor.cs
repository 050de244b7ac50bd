/*
 * Turns element names met while scanning a document into typed IntermediateFormatHeader records,
 * and files each header either in a flat top-level list or under a parent's subheaders. Each
 * processor matches one element name exactly. It sets the header type, plus attribute fields such
 * as flow-name, flow-map-reference or initial-page-number, and then checks nesting against a
 * caller-supplied stack of open headers whose top is the enclosing one. None of these processors
 * push or pop that stack, so the caller must keep it in step with the element nesting. A
 * structural violation throws IbexException.
 */
using System;
using System.Collections;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.utils.helpers;

namespace ibex4.intermediateformat
{
    abstract class HeaderProcessor
    {
        /// <summary>
        /// Stack depth when only the root header is open; processors for direct children of root
        /// demand exactly this count.
        /// </summary>
        protected const int STACKSIZEWITHROOT = 1;
        /// <summary>
        /// Shown implementations set header.type and any attribute-derived fields, then return true
        /// only when name is their element; otherwise they return false and leave header untouched.
        /// </summary>
        public abstract bool assignHeaderType(IntermediateFormatHeader header, string name, GenericMap attributes);
        public abstract bool matchesElementName(string name);
        /// <summary>
        /// headerStack holds the open ancestor headers with the nearest on top, and headers is the
        /// top-level list. Implementations attach header to one of them or throw.
        /// </summary>
        public abstract void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, GenericList headers);
        public abstract string getName();
    }

    /// <summary>
    /// Matches by exact, case-sensitive name and by default appends each matched header to the
    /// top-level list without looking at nesting; subclasses override to read attributes or enforce
    /// placement.
    /// </summary>
    abstract class SimpleHeaderProcessor : HeaderProcessor
    {
        public SimpleHeaderProcessor(string name, header_type type)
        {
            _name = name;
            _type = type;
        }

        public override bool matchesElementName(string name)
        {
            return _name.Equals(name);
        }


        public override bool assignHeaderType(IntermediateFormatHeader header, string name, GenericMap attributes)
        {
            if (_name.Equals(name))
            {
                header.type = _type;
                return true;
            }
            return false;
        }


        /// <summary>
        /// The stack is ignored here, so a nested element handled by this default still lands in
        /// the flat top-level list.
        /// </summary>
        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, GenericList headers)
        {
            headers.push_back(header);
        }


        public override string getName()
        {
            return _name;
        }
        protected string _name;
        private header_type _type;
    }


    class HeaderProcessor_Root : SimpleHeaderProcessor
    {
        public HeaderProcessor_Root() : base("root", header_type.root)
        {
        }

    }

    class HeaderProcessor_StaticContent : SimpleHeaderProcessor
    {
        public HeaderProcessor_StaticContent()
            : base("static-content", header_type.static_content)
        {
        }

        /// <summary>
        /// Copies flow-name when attributes are given. If attributes is null, the header's existing
        /// flowName is what gets checked, and an empty result throws, so a matched static-content
        /// always carries a flow name.
        /// </summary>
        public override bool assignHeaderType(IntermediateFormatHeader header, string name, GenericMap attributes)
        {
            if ("static-content".Equals(name))
            {
                header.type = header_type.static_content;
                if (attributes != null)
                {
                    header.flowName = attributes.getString("flow-name");
                }
                if (StringHelper.empty(header.flowName))
                {
                    throw new IbexException("found a static-content with missing or empty flow-name attribute");
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// static-content must sit directly under a page-sequence. An empty stack or any other type
        /// on top throws. On success the header becomes a subheader of that page-sequence, not a
        /// top-level entry.
        /// </summary>
        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, GenericList headers)
        {
            if (headerStack.Count == 0)
            {
                throw new IbexException("found static-content not inside page-sequence");
            }
            IntermediateFormatHeader headercand = (IntermediateFormatHeader)headerStack.Peek();

            if (headercand.type == header_type.page_sequence)
            {
                headercand._subheaders.push_back(header);
            }
            else throw new IbexException("Cannot have a static-content contained in a " + headercand.type);
        }
    }

    class HeaderProcessor_Declarations : SimpleHeaderProcessor
    {
        public HeaderProcessor_Declarations() : base("declarations", header_type.declarations)
        {
        }

        /// <summary>
        /// Only a stack holding exactly the root passes. Example: [root] appends to the top-level
        /// list; [root, page-sequence] has count 2 and throws.
        /// </summary>
        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, GenericList headers)
        {
            if (headerStack.Count != STACKSIZEWITHROOT)
            {
                throw new IbexException("found declarations element not directly inside the root element");
            }
            base.updateHeaderStack(header, headerStack, headers);
        }
    }

    class HeaderProcessor_PageSequenceWrapper : SimpleHeaderProcessor
    {
        public HeaderProcessor_PageSequenceWrapper()
            : base("page-sequence-wrapper", header_type.page_sequence_wrapper)
        {
        }


        /// <summary>
        /// A wrapper whose parent is root goes to the top-level list, and a wrapper inside another
        /// wrapper nests in that wrapper's subheaders. With an empty stack it is also treated as
        /// top-level; any other parent throws.
        /// </summary>
        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, GenericList headers)
        {
            if (headerStack.Count > 0)
            {
                IntermediateFormatHeader headercand = (IntermediateFormatHeader)headerStack.Peek();
                if (headercand.type == header_type.root)
                {
                    headers.push_back(header);
                }
                else if (headercand.type == header_type.page_sequence_wrapper)
                {
                    headercand._subheaders.push_back(header);
                }
                else throw new IbexException("cannot have a page-sequence-wrapper contained in a " + headercand.type);
            }
            else
            {
                headers.push_back(header);
            }
        }
    }

    class HeaderProcessor_PageSequence : SimpleHeaderProcessor
    {
        public HeaderProcessor_PageSequence()
            : base("page-sequence", header_type.page_sequence)
        {
        }

        /// <summary>
        /// With at most the root open, no parent check runs and the header goes straight to the
        /// top-level list. Deeper, a wrapper on top takes it as a subheader, a root on top sends it
        /// to the list, and anything else throws. Example: [root, page-sequence-wrapper] has count
        /// 2 &gt; 1 and a wrapper on top, so the page-sequence nests under that wrapper.
        /// </summary>
        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, GenericList headers)
        {
            if (headerStack.Count > STACKSIZEWITHROOT)
            {
                IntermediateFormatHeader headercand = (IntermediateFormatHeader)headerStack.Peek();
                if (headercand.type == header_type.page_sequence_wrapper)
                {
                    headercand._subheaders.push_back(header);
                }
                else if (headercand.type == header_type.root)
                {
                    headers.push_back(header);
                }
                else
                {
                    throw new IbexException("Cannot have a page-sequence contained in a " + headercand.type);
                }
            }
            else
            {
                headers.push_back(header);
            }
        }


        /// <summary>
        /// Reads flow-map-reference and, when present, initial-page-number. A null
        /// flow-map-reference becomes implied, so after a match the field is never null.
        /// </summary>
        public override bool assignHeaderType(IntermediateFormatHeader header, string name, GenericMap attributes)
        {
            if (_name.Equals(name))
            {
                header.type = header_type.page_sequence;
                if (attributes != null)
                {
                    header.flowMapReference = attributes.getString("flow-map-reference");
                    // The key check means a missing initial-page-number leaves whatever value the
                    // header already had.
                    if (attributes.ContainsKey("initial-page-number"))
                    {
                        header.initialPageNumber = attributes.getString("initial-page-number");
                    }
                }
                if (header.flowMapReference == null)
                {
                    header.flowMapReference = "implied";
                }
                return true;
            }
            return false;
        }
    }

    class HeaderProcessor_Flow : SimpleHeaderProcessor
    {
        public HeaderProcessor_Flow()
            : base("flow", header_type.flow)
        {
        }


        /// <summary>
        /// A flow follows the same placement rule as static-content: it must be a direct child of a
        /// page-sequence and is stored in that page-sequence's subheaders.
        /// </summary>
        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, GenericList headers)
        {
            if (headerStack.Count == 0)
            {
                throw new IbexException("found static-content or flow not inside page-sequence");
            }
            IntermediateFormatHeader headercand = (IntermediateFormatHeader)headerStack.Peek();

            if (headercand.type == header_type.page_sequence)
            {
                headercand._subheaders.push_back(header);
            }
            else
            {
                throw new IbexException("Cannot have a static-content or flow contained in a " + headercand.type);
            }
        }

        /// <summary>
        /// As with static-content, flow-name is copied when attributes exist, and an empty value
        /// throws after the name matches.
        /// </summary>
        public override bool assignHeaderType(IntermediateFormatHeader header, string name, GenericMap attributes)
        {
            if ("flow".Equals(name))
            {
                header.type = header_type.flow;
                if (attributes != null)
                {
                    header.flowName = attributes.getString("flow-name");
                }
                if (StringHelper.empty(header.flowName))
                {
                    throw new IbexException("found a flow with missing or empty flow-name attribute");
                }
                return true;
            }
            return false;
        }
    }

    class HeaderProcessor_LayoutMasterSet : SimpleHeaderProcessor
    {
        public HeaderProcessor_LayoutMasterSet()
            : base("layout-master-set", header_type.layout_master_set)
        {
        }

        /// <summary>
        /// Requires exactly the root on the stack, so layout-master-set must be a direct child of
        /// root before it is appended to the top-level list.
        /// </summary>
        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, GenericList headers)
        {
            if (headerStack.Count != STACKSIZEWITHROOT)
            {
                throw new IbexException("found layout-master-set element not directly inside the root element");
            }
            base.updateHeaderStack(header, headerStack, headers);
        }
    }

    class HeaderProcessor_BookmarkTree : SimpleHeaderProcessor
    {
        public HeaderProcessor_BookmarkTree()
            : base("bookmark-tree", header_type.bookmark_tree)
        {
        }

        /// <summary>
        /// Requires exactly the root on the stack; a bookmark-tree any deeper throws.
        /// </summary>
        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, GenericList headers)
        {
            if (headerStack.Count != STACKSIZEWITHROOT)
            {
                throw new IbexException("found a bookmark-tree element not directly inside the root element");
            }
            base.updateHeaderStack(header, headerStack, headers);
        }

    }

    class HeaderProcessor_FolioPrefix : SimpleHeaderProcessor
    {
        public HeaderProcessor_FolioPrefix() : base("folio-prefix", header_type.folio_prefix) { }

        /// <summary>
        /// Depth must be exactly two, the root plus one header, and that header must be a
        /// page-sequence; the prefix then joins its subheaders.
        /// </summary>
        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, GenericList headers)
        {
            if (headerStack.Count != 2)
            {
                throw new IbexException("found a folio-prefix element not directly inside the a page-sequence element");
            }
            IntermediateFormatHeader headercand = (IntermediateFormatHeader)headerStack.Peek();
            if (headercand.type == header_type.page_sequence)
            {
                headercand._subheaders.push_back(header);
            }
            else
            {
                throw new IbexException("Cannot have a folio-prefix contained in a " + headercand.type);
            }
        }
    }

    class HeaderProcessor_FolioSuffix : SimpleHeaderProcessor
    {
        public HeaderProcessor_FolioSuffix() : base("folio-suffix", header_type.folio_suffix) { }

        /// <summary>
        /// Same rule as folio-prefix: exactly two open headers with a page-sequence on top, which
        /// receives the suffix as a subheader.
        /// </summary>
        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, GenericList headers)
        {
            if (headerStack.Count != 2)
            {
                throw new IbexException("found a folio-suffix element not directly inside the a page-sequence element");
            }
            IntermediateFormatHeader headercand = (IntermediateFormatHeader)headerStack.Peek();
            if (headercand.type == header_type.page_sequence)
            {
                headercand._subheaders.push_back(header);
            }
            else
            {
                throw new IbexException("Cannot have a folio-suffix contained in a " + headercand.type);
            }
        }


    }

    class HeaderProcessor_Script : SimpleHeaderProcessor
    {
        public HeaderProcessor_Script() : base("script", header_type.javascript) { }

        /// <summary>
        /// The script element must be a direct child of root, which means a stack count of exactly
        /// one.
        /// </summary>
        public override void updateHeaderStack(IntermediateFormatHeader header, Stack headerStack, GenericList headers)
        {
            if (headerStack.Count != STACKSIZEWITHROOT)
            {
                throw new IbexException("found a script element not directly inside the root element");
            }
            base.updateHeaderStack(header, headerStack, headers);
        }
    }

    /// <summary>
    /// This processor and the ones below keep the default behaviour: a name match, then an append
    /// to the top-level list with no nesting check.
    /// </summary>
    class HeaderProcessor_PDFX : SimpleHeaderProcessor
    {
        public HeaderProcessor_PDFX() : base("pdfx", header_type.pdfx) { }
    }

    class HeaderProcessor_PDFA : SimpleHeaderProcessor
    {
        public HeaderProcessor_PDFA() : base("pdfa", header_type.pdfa) { }
    }

    class HeaderProcessor_Properties : SimpleHeaderProcessor
    {
        public HeaderProcessor_Properties() : base("properties", header_type.properties) { }
    }

    class HeaderProcessor_Attachments : SimpleHeaderProcessor
    {
        /// <summary>
        /// The attachments element maps to header_type.attach.
        /// </summary>
        public HeaderProcessor_Attachments() : base("attachments", header_type.attach) { }
    }

    class HeaderProcessor_Security : SimpleHeaderProcessor
    {
        public HeaderProcessor_Security() : base("security", header_type.security) { }
    }

    class HeaderProcessor_ViewerPreferences : SimpleHeaderProcessor
    {
        public HeaderProcessor_ViewerPreferences() : base("viewer-preferences", header_type.viewer_preferences) { }
    }
}
