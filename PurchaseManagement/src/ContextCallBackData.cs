/*
 * Carries one activity result, with its request code, result code and intent.
 * PurchaseManager.ContextCallback hands it to every store service, and the Google Play service
 * passes the three values on to its billing helper.
 */
namespace PurchaseManagement
{
    public class ContextCallBackData
    {
        private int _requestCode;
        private Android.App.Result _resultCode;
        private Android.Content.Intent _data;

        /// <summary>
        /// The values are fixed here; the class exposes only getters.
        /// </summary>
        public ContextCallBackData(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
        {

            _requestCode = requestCode;
            _resultCode = resultCode;
            _data = data;

        }

        public int RequestCode
        {
            get { return _requestCode; }
        }

        public Android.App.Result ResultCode
        {
            get { return _resultCode; }
        }

        public Android.Content.Intent Data
        {
            get { return _data;  }
        }

    }


}
