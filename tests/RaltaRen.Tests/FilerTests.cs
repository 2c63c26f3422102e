using System.IO;
using RaltaRen;
using Xunit;
using ZwXML;

namespace RaltaRen.Tests
{
    public class FilerTests
    {
        [Fact]
        public void ReadFilerWalksChildrenSiblingsAndOwnersAndStaysPutAtTheEnds()
        {
            string path = Path.Combine(Cuix.NewFolder(), "Walk.cui");
            File.WriteAllText(path, "\uFEFF<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Root>\n  <A />\n  <!-- note -->\n  <B><C /></B>\n</Root>\n");
            CuiReadFiler filer = Database.CreateDocReadFiler(path);

            Assert.Equal("Root", filer.CurrentNode.Name);
            Assert.Null(filer.seekChild(4));
            Assert.Equal("A", filer.seekChild().Name);
            Assert.Null(filer.prevNode());
            Assert.Equal("#comment", filer.nextNode().Name);
            Assert.Equal("B", filer.nextNode().Name);
            Assert.Null(filer.nextNode());
            Assert.Equal("C", filer.seekChild(NodeType.NODE_ELEMENT).Name);
            Assert.Equal("B", filer.seekOwner().Name);
            Assert.Equal("C", filer.queryPath("/Root/B/C").Name);
            Assert.Equal("B", filer.CurrentNode.Name);
            Assert.Equal("Root", filer.rewind().Name);
            Assert.Null(Database.CreateDocReadFiler(path + ".missing"));
        }

        [Fact]
        public void WriteFilerAddsTheRootThenChildrenUnderTheCurrentNode()
        {
            string path = Path.Combine(Cuix.NewFolder(), "Written.cui");
            Document doc = new Document("1.0", "utf-8");
            CuiWriteFiler writer = new CuiWriteFiler(doc);

            writer.CurrentNode = writer.createAndAddNode("Root", true);
            writer.CurrentNode.setAttribute("xmlns:xsi", "http://www.w3.org/2000/xmlns/", "http://www.w3.org/2001/XMLSchema-instance");
            writer.createAndAddNode("A").Content = "text";
            doc.saveXmlFile(path);

            CuiReadFiler reader = Database.CreateDocReadFiler(path);
            Assert.Equal("http://www.w3.org/2001/XMLSchema-instance", reader.CurrentNode.getAttribute("xmlns:xsi"));
            Assert.Equal("text", reader.seekChild().Content);
            Assert.Equal(1, reader.seekOwner().ChildCount);
        }
    }
}
