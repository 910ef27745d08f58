/*
 * Wraps services, picker items, payment methods, shop data, countries and shop responses as
 * NameIDItem entries and keeps each source object, so the To... methods can hand it back. Every
 * Read overload clears the list, converts each source item through a Converter method and then
 * raises ReadItems. The array overloads copy their input into a List and delegate to the List
 * overload. Converter builds each entry from an identifier turned into text, a display name and
 * the source object, and turns entries back with an 'as' cast.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.Interfaces.Data;
using TalviTia.GripsNow.Interfaces.Interfaces;
using TalviTia.GripsNow.Interfaces.Interfaces.Data;

namespace TalviTia.GripsNow.UserInterface
{
    public class NameIDList : List<NameIDItem>
    {
        private ReadItemsEventHandler readItemsHandler;
        public event ReadItemsEventHandler ReadItems
        {
            // Synchronized accessors lock on the list instance while subscribing or unsubscribing.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { readItemsHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { readItemsHandler -= value; }
        }

        private void OnReadItems()
        {
            // The event is raised only when there is at least one subscriber, with this list as
            // sender.
            if (!object.Equals(readItemsHandler, null))
            {
                readItemsHandler(this, new EventArgs());
            }
        }

        public void Read(IService[] services)
        {
            this.Read(new List<IService>(services));
        }

        public void Read(List<IService> services)
        {
            this.Clear();
            this.AddRange( services.ConvertAll<NameIDItem>(Converter.ServiceToNameID));
            this.OnReadItems();
        }

        public void Read(IAdvancedPicker[] items)
        {
            List<IAdvancedPicker> items1 = new List<IAdvancedPicker>(items);
            this.Read(items1);
        }
        public void Read(List<IAdvancedPicker> items)
        {
            this.Clear();

            //prevent that IDs are duplicated
            for (int i = 0; i < items.Count; i++)
            {
                // Each item's Id is overwritten in place with its index, so the caller's objects
                // change too: with three items the Ids become "0", "1" and "2" whatever they were
                // before.
                items[i].Id = i.ToString();
            }

            this.AddRange(items.ConvertAll<NameIDItem>(Converter.ItemPickerItemToNameID));
            this.OnReadItems();
        }

        public void Read(IPaymentMethod[] paymentMethods)
        {
            List<IPaymentMethod> l = new List<IPaymentMethod>(paymentMethods);
            // Payment methods from an array go through SortFilterList first, which reverses their
            // order; the List overload below keeps the given order.
            this.Read(SortFilterList(l));
        }

        public void Read(List<IPaymentMethod> paymentMethods)
        {
            this.Clear();
            this.AddRange(paymentMethods.ConvertAll<NameIDItem>(Converter.PaymentMethodToNameID));
            this.OnReadItems();
        }
        public void Read(IShopData[] shopdata)
        {
            this.Read(new List<IShopData>(shopdata));
        }
        public void Read(List<IShopData> shopdata)
        {
            this.Clear();
            this.AddRange(shopdata.ConvertAll<NameIDItem>(Converter.ShopDataToNameID));
            this.OnReadItems();
        }
        public void Read(ICountry[] countries)
        {
            this.Read(new List<ICountry>(countries));
        }

        public void Read(List<ICountry> countries)
        {
            this.Clear();
            this.AddRange(countries.ConvertAll<NameIDItem>(Converter.CountryToNameID));
            this.OnReadItems();
        }

        public void Read(List<ShopResponse> shops)
        {
            this.Clear();
            this.AddRange(shops.ConvertAll<NameIDItem>(Converter.ShopToNameID));
            this.OnReadItems();
        }

        public List<ICountry> ToCountryList()
        {
            // Entries whose stored object is not an ICountry become null elements rather than
            // being dropped; the other To methods behave the same way for their own types.
            return this.ConvertAll<ICountry>(Converter.NameIDToCountry);
        }

        public List<IService> ToServiceList()
        {
            return this.ConvertAll<IService>(Converter.NameIDToService);
        }
        public List<IShopData> ToShopDataList()
        {
            return this.ConvertAll<IShopData>(Converter.NameIDToShopData);
        }

        public List<IAdvancedPicker> ToAdvancedPickerList()
        {
            return this.ConvertAll<IAdvancedPicker>(Converter.NameIDToAdvancedPickerItem);
        }

        /// <summary>
        /// Returns the methods in reverse order, so [A, B, C] gives [C, B, A]. Dictionary.Add
        /// throws ArgumentException when two methods share a PaymentMethodID, so duplicates make
        /// the array Read fail before the list is cleared, leaving its earlier content in place.
        /// </summary>
        private static List<IPaymentMethod> SortFilterList(List<IPaymentMethod> listPM)
        {
            List<IPaymentMethod> l = new List<IPaymentMethod>();
            Dictionary<long, string> completematches = new Dictionary<long, string>();

            foreach (IPaymentMethod p in listPM)
            {
                completematches.Add(p.PaymentMethodID, p.Description);
            }

            // Without duplicates this count equals listPM.Count, so the loop below walks every
            // index from the last one down to 0.
            int cnt = completematches.Count;

            for (int i = cnt - 1; i > -1; i--)
            {
                l.Add(listPM[i]);
            }

            return l;
        }
    }

    class Converter
    {
        public static NameIDItem CountryToNameID(ICountry country)
        {
            // The numeric code is converted to text for the entry's Id, and the country itself is
            // kept so NameIDToCountry can return it.
            return new NameIDItem(
                country.CountryCode.ToString(),
                country.Name,
                country);
        }

        public static NameIDItem ItemPickerItemToNameID(IAdvancedPicker item)
        {
            return new NameIDItem(item.Id, item.Name, item);
        }

        public static NameIDItem ShopToNameID(ShopResponse shop)
        {
            return new NameIDItem(
                shop.ShopCode.ToString(),
                shop.ShopName1,
                shop);
        }

        public static NameIDItem ServiceToNameID(IService service)
        {
            return new NameIDItem(
                service.ServiceID.ToString(),
                service.Description,
                service);
        }

        public static NameIDItem PaymentMethodToNameID(IPaymentMethod method)
        {
            return new NameIDItem(method.PaymentMethodID.ToString(),
                method.Description,
                method);
        }

        public static NameIDItem ShopDataToNameID(IShopData shopdata)
        {
            return new NameIDItem(shopdata.ShopID.ToString(),
                shopdata.ShopName1,
                shopdata);
        }

        public static ICountry NameIDToCountry(NameIDItem item)
        {
            return item.Obj as ICountry;
        }

        public static IService NameIDToService(NameIDItem item)
        {
            return item.Obj as IService;
        }

        public static IShopData NameIDToShopData(NameIDItem item)
        {
            return item.Obj as IShopData;
        }

        public static IPaymentMethod NameIDToPaymentMethod(NameIDItem item)
        {
            return item.Obj as IPaymentMethod;
        }

        public static IAdvancedPicker NameIDToAdvancedPickerItem(NameIDItem item)
        {
            return item.Obj as IAdvancedPicker;
        }
    }
}
