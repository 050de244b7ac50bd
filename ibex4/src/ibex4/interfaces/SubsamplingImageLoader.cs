namespace ibex4.interfaces {
	// Image sub-sampling: reduces the resolution of a picture while converting the data into a PDF.
    interface SubsamplingImageLoader {
        //The threshold defines that an image is subsampled depending on its color resolution.
        void setThreshold(int t);

        // The SampleSize value specifies the subsampling factor of the image.
        //	2 halves the image dimensions, 3 reduces them to 1/3.
        void setSampleSize(int s);
    }
}
