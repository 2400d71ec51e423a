/*
 * Signals an unlicensed feature. A null feature yields the generic license-required text;
 * otherwise the message is formatted with the feature's caption.
 */
using CylaVan.Objects.Properties;
using GALVETIX.License;
using BelneLin.Exceptions;
using System;

namespace CylaVan.Objects.Exceptions {
    public class FeatureNotLicensedException : NSException {
        public FeatureNotLicensedException(LicenseFeature feature) :
            base(ExceptionCodes.FeatureIsNotLicensed, feature == null ? Resources.Error_LicenseRequired : String.Format(Resources.Exception_FeatureNotLicensed, feature.Caption)) {

        }
    }
}
