/*
 * Models the SVG image element and loads its picture through ImageLoader on the first
 * getLogicalImage call, keeping the first loaded image as the result. That image is renamed after
 * the href with page and svg-only suffixes, any further images get an added -smask suffix, and
 * every loaded image is added to the rendering context's document.
 */
using ibex4.svg.nodes;
using ibex4.svg.nodewriters;
using ibex4.renderer;
using ibex4.logical;
using ibex4.imageloaders;
using System.Text;
using System.Collections.Generic;
using ibex4.collections;

namespace ibex4.svg.nodes {

  internal class ImageNode :  Node {
      /// <summary>
      /// Set once a load has been attempted, even if it produced no image, so later calls return
      /// the cached result, possibly null, without loading again.
      /// </summary>
      bool _image_has_been_read = false;
      LogicalImage _logical_image;
    
      public LogicalImage getLogicalImage(RenderingContext rc, ObjectWithAttributes containing_fo) {
          if (_image_has_been_read) {
              return _logical_image;
          }

          string href = getString("xlink:href");
          // A blank href returns null before the flag is set, so each later call warns and checks
          // again.
          if (href == null || href.Length == 0) {
              ibex4.logging.Logger.getLogger().warning("svg image element has no xlink:href");
              return null;
          }
          ImageLoader image_loader = new ImageLoader(100f, -1, null);
          int page = 1;
          List <LogicalImage> images = image_loader.load(rc, containing_fo, href, page);
          if (images != null && images.Count > 0) {
              LogicalImage li = (LogicalImage)images[0];
              _logical_image = li;
              // E.g. href "logo.png" names the main image "logo.png-page-1-svg-only".
              StringBuilder file_name = new StringBuilder(href);
              file_name.Append("-page-").Append(page);
              file_name.Append("-svg-only");
              li.setLogicalName(file_name.ToString());
              li.setFileName(file_name.ToString());
              
              bool first = true;
              foreach(LogicalImage sub_image in images) {
                  if (first) {
                      first = false;
                  } else {
                      sub_image.setLogicalName(file_name.ToString() + "-smask");
                      sub_image.setFileName(file_name.ToString() + "-smask");
                  }
                  DocumentBase doc = rc.getDocument();
                  doc.addLogicalImage(sub_image, -1);
              }
          }
          _image_has_been_read = true;
          return _logical_image;
      }

      public override string getTypeName() {
          return "image";
      }

  }
}
