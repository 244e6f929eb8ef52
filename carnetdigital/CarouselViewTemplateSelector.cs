/*
 * Maps each carousel item to one of four templates by its Paso value, from 1 to Template1 through
 * 4 to Template4. Items that are not CarouselViewClase, and any Paso outside 1–4, get null.
 */
using carnetdigital.Models;
using Xamarin.Forms;

namespace carnetdigital
{
    public class CarouselViewTemplateSelector : DataTemplateSelector
    {
        public DataTemplate Template1 { get; set; }
        public DataTemplate Template2 { get; set; }
        public DataTemplate Template3 { get; set; }
        public DataTemplate Template4 { get; set; }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var viewCarouselClase = item as CarouselViewClase;

            if (viewCarouselClase != null)
            {
                if (viewCarouselClase.Paso == 1)
                {
                    return Template1;
                }
                else if (viewCarouselClase.Paso == 2)
                {
                    return Template2;
                }
                else if (viewCarouselClase.Paso == 3)
                {
                    return Template3;
                }
                else if (viewCarouselClase.Paso == 4)
                {
                    return Template4;
                }                
            }

            // Reached for a null item, another type, or a Paso such as 0 or 5; no fallback
            // template exists.
            return null;
        }
    }
}
