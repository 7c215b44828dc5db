/*
 * Makes a carousel page seem endless by rotating its children when the current page reaches either
 * end, so there is always a neighbour to swipe to. The optional callback runs after every page
 * change once there are at least two pages.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace Valmedex.Xamarin.Extensions
{
    public static class CarouselInfinitePageExtension
    {
        public static void SetCarouselInfinite(this CarouselPage carouselPage, Action afterReordered = null)
        {
            carouselPage.CurrentPageChanged += (s, e) =>
           {
               if (carouselPage.Children.Count < 2)
               {
                   return;
               }

               // At the last page the first child moves to the end: pages A,B,C showing C become
               // B,C,A.
               if (carouselPage.CurrentPage == carouselPage.Children.Last())
               {
                   // Batching groups the remove and add into one layout update.
                   carouselPage.BatchBegin();
                   ContentPage contentPage = carouselPage.Children.First();
                   carouselPage.Children.Remove(contentPage);
                   carouselPage.Children.Add(contentPage);
                   carouselPage.BatchCommit();

                   afterReordered?.Invoke();
                   return;
               }
               else if (carouselPage.CurrentPage == carouselPage.Children.First())
               {
                   carouselPage.BatchBegin();
                   ContentPage contentPage = carouselPage.Children.Last();
                   carouselPage.Children.Remove(contentPage);
                   carouselPage.Children.Insert(0, contentPage);
                   carouselPage.BatchCommit();
               }

               afterReordered?.Invoke();
           };
        }
    }
}
