{"data":{"top_nav":[]}}
