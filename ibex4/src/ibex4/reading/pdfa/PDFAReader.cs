/*
 * Reads the pdfa element of the intermediate format into a PDFANode and into the rendering
 * context's PDF/A settings. PDFAReader maps pdfa events to PDFAEventHandler and stops once a
 * PDFANode is reached. On the start event, the handler builds the node and rebuilds the element's
 * content as metadata text from a second iterator at the element's offset. It then pushes the
 * node, fills PDFAInfo from the attributes with defaults, resolves the colour profile name against
 * the document base URI, and finally skips the rest of the element. OnEnd pops the node again.
 */
using System;
using System.Collections;

using ibex4.formattingobjects;

using ibex4.collections;
using ibex4.intermediateformat;
using ibex4.constants;
using ibex4.logging;
using ibex4.utils.helpers;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.reading.pdfa
{
    class PDFAReader : XMLEventReader
    {
        public PDFAReader()
        {
            // Registers the handler under the element name pdfa.
            _eventMap.Add("pdfa", new PDFAEventHandler());
        }

        protected override IFIterator getIterator(IntermediateFormat iform)
        {
            return iform.getPDFAIterator();
        }

        protected override bool finished(ibex4.logical.ObjectWithAttributes node)
        {
            // Reading stops once a PDFANode is reached.
            return node is PDFANode;
        }
    }

    class PDFAEventHandler : XMLEventHandler
    {
        public override void OnStart(RenderingContext rc, XMLEvent evnt)
        {
            // Properties are created from the start event's attributes before anything else reads
            // or changes evnt.attrs.
            PDFANode node = new PDFANode(rc);
            node.createProperties(evnt.context, evnt.attrs);

            IntermediateFormat iform = rc.getIntermediateFormat();
            // Offset of this element in the intermediate format. readMetadata opens its own
            // PDFAIterator there, separate from current_itr.
            long offset = evnt.context.current_itr.getOffsetOfCurrentElement();
            string value = readMetadata(iform, offset);
            node.setMetadata(value);

            // The node is registered and pushed before the try block, so it is in place even if
            // reading the settings fails.
            rc.setPDFANode(node);

            evnt.context.push(node);

            // Any exception while reading the settings is logged as a warning and turns PDF/A
            // creation off instead of propagating.
            try
            {

                PDFAInfo info = rc.getPDFAInfo();

                info.color_profile_file_name = evnt.attrs.getString("color-profile-file-name");
                StringHelper.empty(info.color_profile_file_name);

                GenericList base_uri_xml = rc.getDocument().getBaseUri_XML();
                string base_uri = null;
                // Only the first base URI entry is used. With no entries, base_uri stays null.
                if (base_uri_xml != null && base_uri_xml.size() > 0)
                {
                    base_uri = (string)base_uri_xml.first();
                }
                string scheme = "file:///";
                int scheme_len = scheme.Length;
                if (base_uri != null && base_uri.StartsWith(scheme))
                {
                    // Strip off the scheme and just use the absolute path
                    base_uri = base_uri.Substring(scheme_len, base_uri.Length - scheme_len);
                }

                // Need to make sure the filename has any file path
                if (!StringHelper.empty(info.color_profile_file_name) && !IOHelper.FileExists(info.color_profile_file_name))
                {
                    // A profile name not found as given is joined to the base URI with a slash.
                    // For example, base docs/in and p.icc give docs/in/p.icc. A null base URI adds
                    // nothing, giving /p.icc.
                    info.color_profile_file_name = base_uri + "/" + info.color_profile_file_name;

                    IOHelper.FileExists(info.color_profile_file_name);
                }

                eDocumentColorSpace document_color_space = rc.getDocumentColorSpace();

                string registryName = evnt.attrs.getString("registry-name");
                // Missing or empty attributes get defaults. Only the defaulted registry name is
                // logged; info, output condition identifier and output condition are defaulted
                // silently.
                if (registryName == null || registryName.Length == 0)
                {
                    registryName = "http://www.color.org";
                    Logger.getLogger().info("defaulting pdf/a registry name to " + registryName);
                }
                info.registryName = registryName;

                string info_value = evnt.attrs.getString("info");
                if (info_value == null || info_value.Length == 0)
                {
                    info_value = "none";
                }
                info.info = info_value;

                string outputConditionIdentifier = evnt.attrs.getString("output-condition-identifier");
                if (outputConditionIdentifier == null || outputConditionIdentifier.Length == 0)
                {
                    outputConditionIdentifier = "Custom";
                }
                info.outputConditionIdentifier = outputConditionIdentifier;

                string output_condition = evnt.attrs.getString("output-condition");
                if (output_condition == null || output_condition.Length == 0)
                {
                    output_condition = "Not specified";
                }
                info.outputCondition = output_condition;

                Logger.getLogger().info("creating PDF/A file");
                // Reached only when every setting above was read without an exception. The catch
                // block sets the flag back to false.
                rc.setCreatingPDFAFile(true);
            }
            catch(Exception exc)
            {
                Logger.getLogger().warning(exc.Message + " - Cannot create PDF/A file", exc);
                rc.setCreatingPDFAFile(false);
            }

            // Skip the input over the entire <pdfa>...</pdfa> element. This comes last, because
            // skipping reads the child elements into the same attribute map as evnt.attrs.
            evnt.context.current_itr.skipRestOfCurrentElement();
        }

        /// <summary>
        /// Pops only when the top of the context stack is a PDFANode, so an end event with some
        /// other node on top changes nothing.
        /// </summary>
        public override void OnEnd(RenderingContext rc, ibex4.xml.XMLContext context)
        {
            if (context.peek() is PDFANode)
            {
                context.pop();
            }
        }

        /// <summary>
        /// Rebuilds the element's content as XML text: start tags with prefix and attributes,
        /// escaped character data, and end tags. The outer pdfa start tag is left out. Reading
        /// stops once the pdfa end tag has been appended.
        /// </summary>
        private string readMetadata(IntermediateFormat iform, long offset)
        {
            PDFAIterator itr = new PDFAIterator(iform, offset, iform.getTempFileFullPath());

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string local_name = null, prefix = null, characters = null;
            while (itr.read())
            {
                constants.node_type t = itr.getType();
                switch (t)
                {
                    case node_type.start_element:
                        // Don't output the outermost <pdfa> element tags
                        if (!"pdfa".Equals(itr.getName()))
                        {
                            local_name = itr.getName();
                            GenericMap attributes = itr.getAttributes();
                            sb.Append("<");
                            //prefix, if any
                            prefix = itr.getPrefix();
                            if (!StringHelper.empty(prefix))
                            {
                                sb.Append(prefix).Append(":");
                            }
                            sb.Append(local_name);
                            if (GenericMap.empty(attributes))
                            {
                                sb.Append(">");
                            }
                            else
                            {
                                // Attributes follow the tag name in the map's enumeration order as
                                // name="value" pairs, then the tag is closed.
                                foreach (DictionaryEntry o in attributes)
                                {
                                    sb.Append(" ").Append((string)o.Key).Append("=").Append("\"").Append((string)o.Value).Append("\"");
                                }
                                sb.Append(">");
                            }
                        }
                        break;

                    case node_type.characters:
                        characters = itr.getCharacters();
                        // Character data has &, < and > replaced by entities, so the rebuilt text
                        // keeps markup only where the element structure put it.
                        characters = escapeAmpersands(characters);
                        sb.Append(characters);
                        break;

                    case node_type.end_element:
                        itr.getNamespaceURI();
                        prefix = itr.getPrefix();
                        sb.Append("</");
                        if (!StringHelper.empty(prefix))
                        {
                            sb.Append(prefix).Append(":");
                        }
                        sb.Append(itr.getName()).Append(">");
                        if ("pdfa".Equals(itr.getName()))
                        {
                            itr.setFinished(true);
                        }
                        break;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the input as it is when StringHelper.empty reports it empty or it holds none of
        /// &amp;, &lt; and &gt;. Otherwise each of those characters is replaced by its entity, so
        /// a&lt;b&amp;c becomes a&amp;lt;b&amp;amp;c.
        /// </summary>
        private string escapeAmpersands(string xml)
        {
            if (StringHelper.empty(xml))
            {
                return xml;
            }
            if ((xml.IndexOf('&') < 0) && (xml.IndexOf('<') < 0) && (xml.IndexOf('>') < 0))
            {
                return xml;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int n = 0; n < xml.Length; n++)
            {
                char ch = xml[n];
                if (ch == '&')
                {
                    sb.Append("&amp;");
                }
                else if (ch == '<')
                {
                    sb.Append("&lt;");
                }
                else if (ch == '>')
                {
                    sb.Append("&gt;");
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

    }
}
