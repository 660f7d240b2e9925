namespace ATP
{
    // Tag of a tests tree node that groups tests (test nodes hold their list index)
    public class Father_Node_Struct
    {
        public bool TextRightToLeft;

        public Father_Node_Struct(bool textRightToLeft)
        {
            TextRightToLeft = textRightToLeft;
        }
    }
}
