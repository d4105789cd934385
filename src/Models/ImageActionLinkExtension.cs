/*
 * HtmlHelper extensions that render a link to an MVC action whose only content is an image. Each
 * overload builds an img tag with src and alt and an a tag whose href comes from UrlHelper.Action.
 * It then concatenates the anchor start tag, the self-closing img and the anchor end tag into an
 * MvcHtmlString, so Razor writes it without encoding it again. The overloads differ in whether a
 * controller, route values and extra attributes are given. Anonymous attribute objects go through
 * the private dictionary helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.Mvc;


namespace Valdatia.Models
{
    public static class ImageActionLinkExtension
    {
        public static MvcHtmlString ImageActionLink(this HtmlHelper helper, string imageUrl, string altText, string actionName, string controllerName, object routeValues, object linkHtmlAttributes, object imgHtmlAttributes)
        {
            var linkAttributes = AnonymousObjectToKeyValue(linkHtmlAttributes);
            var imgAttributes = AnonymousObjectToKeyValue(imgHtmlAttributes);            
            TagBuilder imgTag = new TagBuilder("img"); 
            imgTag.MergeAttribute("src", imageUrl); 
            imgTag.MergeAttribute("alt", altText); 
            // Passing true lets imgHtmlAttributes override earlier values, so new { alt = "x" }
            // replaces altText and a src property replaces imageUrl.
            imgTag.MergeAttributes(imgAttributes, true);            
            UrlHelper urlHelper = new UrlHelper(helper.ViewContext.RequestContext, helper.RouteCollection);            
            TagBuilder anchorTag = new TagBuilder("a"); 
            anchorTag.MergeAttribute("href", urlHelper.Action(actionName, controllerName, routeValues)); 
            // Also set to replace, so an href property in linkHtmlAttributes overrides the URL
            // generated just above.
            anchorTag.MergeAttributes(linkAttributes, true); 
            // The anchor is rendered as separate start and end tags so the img markup can sit
            // between them.
            string anchorHtml = anchorTag.ToString(TagRenderMode.StartTag); 
            anchorHtml += imgTag.ToString(TagRenderMode.SelfClosing); 
            anchorHtml += anchorTag.ToString(TagRenderMode.EndTag);
            return MvcHtmlString.Create(anchorHtml);
        }

        /// <summary>
        /// Same as the full overload, but without a controller name or anchor attributes.
        /// </summary>
        public static MvcHtmlString ImageActionLink(this HtmlHelper helper, string imageUrl, string altText, string actionName, object routeValues, object imgHtmlAttributes)
        {
            var imgAttributes = AnonymousObjectToKeyValue(imgHtmlAttributes);
            TagBuilder imgTag = new TagBuilder("img");
            imgTag.MergeAttribute("src", imageUrl);
            imgTag.MergeAttribute("alt", altText);
            imgTag.MergeAttributes(imgAttributes, true);
            UrlHelper urlHelper = new UrlHelper(helper.ViewContext.RequestContext, helper.RouteCollection);
            TagBuilder anchorTag = new TagBuilder("a");
            // Without a controller name, Action resolves the URL against the controller of the
            // current request.
            anchorTag.MergeAttribute("href", urlHelper.Action(actionName, routeValues));
            string anchorHtml = anchorTag.ToString(TagRenderMode.StartTag);
            anchorHtml += imgTag.ToString(TagRenderMode.SelfClosing);
            anchorHtml += anchorTag.ToString(TagRenderMode.EndTag);
            return MvcHtmlString.Create(anchorHtml);
        }

        /// <summary>
        /// Plain image link with route values and no extra attributes on either tag.
        /// </summary>
        public static MvcHtmlString ImageActionLink(this HtmlHelper helper, string imageUrl, string altText, string actionName, object routeValues)
        {
            TagBuilder imgTag = new TagBuilder("img");
            imgTag.MergeAttribute("src", imageUrl);
            imgTag.MergeAttribute("alt", altText);
            UrlHelper urlHelper = new UrlHelper(helper.ViewContext.RequestContext, helper.RouteCollection);
            TagBuilder anchorTag = new TagBuilder("a");
            anchorTag.MergeAttribute("href", urlHelper.Action(actionName, routeValues));
            string anchorHtml = anchorTag.ToString(TagRenderMode.StartTag);
            anchorHtml += imgTag.ToString(TagRenderMode.SelfClosing);
            anchorHtml += anchorTag.ToString(TagRenderMode.EndTag);
            return MvcHtmlString.Create(anchorHtml);
        }

        /// <summary>
        /// Simplest form: an action of the current controller, with no route values or attributes.
        /// </summary>
        public static MvcHtmlString ImageActionLink(this HtmlHelper helper, string imageUrl, string altText, string actionName)
        {
            TagBuilder imgTag = new TagBuilder("img");
            imgTag.MergeAttribute("src", imageUrl);
            imgTag.MergeAttribute("alt", altText);
            UrlHelper urlHelper = new UrlHelper(helper.ViewContext.RequestContext, helper.RouteCollection);
            TagBuilder anchorTag = new TagBuilder("a");
            anchorTag.MergeAttribute("href", urlHelper.Action(actionName));
            string anchorHtml = anchorTag.ToString(TagRenderMode.StartTag);
            anchorHtml += imgTag.ToString(TagRenderMode.SelfClosing);
            anchorHtml += anchorTag.ToString(TagRenderMode.EndTag);
            return MvcHtmlString.Create(anchorHtml);
        }

        /// <summary>
        /// Copies each property of the object into a dictionary keyed by the property name. For
        /// example, new { width = 16, title = "Edit" } gives width→16 and title→"Edit". Names are
        /// kept as written, so an underscore is not turned into a hyphen. A null argument yields an
        /// empty dictionary, so the merge calls add nothing.
        /// </summary>
        private static Dictionary<string,object> AnonymousObjectToKeyValue(object anonymousObject)
        {
            Dictionary<string,object> dictionary = new Dictionary<string,object>();
            if (anonymousObject == null )
            {
                return dictionary;
            }
            foreach(PropertyDescriptor propertyDescriptor in TypeDescriptor.GetProperties(anonymousObject))
            {
                dictionary.Add(propertyDescriptor.Name,propertyDescriptor.GetValue(anonymousObject));
            }
            return dictionary;
        }
    }
}
